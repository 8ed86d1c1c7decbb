/// <summary>
/// No StructLayout here. C# structs are sequential by default, and two 4-byte fields lay out the
/// same as with Pack = 4.
/// </summary>
public struct CMD_G_FightTeam_UpGrade
{
    public uint dwUserID; //用户id
    public uint dwFTID; //战队id
}
