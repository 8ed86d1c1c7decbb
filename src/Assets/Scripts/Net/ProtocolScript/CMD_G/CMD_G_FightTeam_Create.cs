/*
 * A uint, then inline texts of 32 and 256 characters, for 292 bytes; longer input is truncated to
 * fit.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Create
{
    ///用户ID
    public uint dwUserID;
    ///团名称
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cFightTeamName;
    ///描述
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cDescription;
}
