/*
 * Sequential record packed to 4 bytes: user ID, duration and team ID, then a fixed 256-character
 * inline text buffer.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Recruit
{
    public uint dwUserID; //用户id
    public int iDuration; //公告时长
    public uint dwFTID; //战队id
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cAnnounce; //公告内容
}
