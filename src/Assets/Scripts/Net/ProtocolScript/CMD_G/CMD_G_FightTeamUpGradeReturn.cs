/// <summary>
/// The same two fields as CMD_G_FightTeamScienceUpGradeReturn, with the default layout.
/// </summary>
public struct CMD_G_FightTeamUpGradeReturn
{
    public uint dwUserID;
    public int iErrorID;
}
