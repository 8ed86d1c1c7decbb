/*
 * Two uints, then a 32-character inline name; 40 bytes, with names cut to 31 characters.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_ARG
{
    ///用户ID
    public uint dwUserID;
    ///团ID 创建时传0
    public uint dwFTID;
    ///团名称
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
    public string cFightTeamName;
}
