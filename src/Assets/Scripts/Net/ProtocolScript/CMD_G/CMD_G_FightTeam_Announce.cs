/*
 * Two uints, then a 256-character ByValTStr cut to 255 characters plus the terminator; 264 bytes
 * in all.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Announce
{
    ///用户ID
    public uint dwUserID;
    ///团ID
    public uint dwFTID;
    /// 公告
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cAnnounce;
}
