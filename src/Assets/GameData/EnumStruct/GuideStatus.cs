/// <summary>
/// Lists guide outcomes with explicit values; Success = 0 is default(GuideStatus).
/// </summary>
public enum GuideStatus
{
	Success = 0,
	Toast = 1,
	Final = 2,
	Auto = 3,
	Pass = 4,
	Wait = 5,
	Fail = 6,
}
