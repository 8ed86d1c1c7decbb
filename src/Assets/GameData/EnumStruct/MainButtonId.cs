/// <summary>
/// Numbers main buttons from 1, so default(MainButtonId), 0, matches no member.
/// </summary>
public enum MainButtonId
{
	MainButton_PlayKind = 1,
	MainButton_Building = 2,
	MainButton_Fight = 3,
	MainButton_Other = 4,
}
