/// <summary>
/// dwUserID and iErrorID, 8 bytes, with the default sequential layout.
/// </summary>
public struct CMD_G_FightTeamScienceUpGradeReturn
{
	public uint dwUserID;
	public int iErrorID;
}
