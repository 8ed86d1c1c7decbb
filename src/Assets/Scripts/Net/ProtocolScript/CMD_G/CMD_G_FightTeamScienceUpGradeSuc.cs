/// <summary>
/// Five 4-byte fields, 20 bytes, using the default sequential layout.
/// </summary>
public struct CMD_G_FightTeamScienceUpGradeSuc
{
	public uint dwUserID;
	public int iContribution;
	public int iScienceStatus;
	public int iScienceID;
	public int iScienceGrade;
}
