/// <summary>
/// Four 4-byte fields with the default sequential layout and no Pack set.
/// </summary>
public struct CMD_G_FightTeamScienceUpGrade
{
	public uint dwUserID;
	public uint dwFTID;
	public int iScienceID;
	public int iItemCount;
}
