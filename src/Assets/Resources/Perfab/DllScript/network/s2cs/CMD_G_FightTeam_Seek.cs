/*
 * Sequential record of user ID and dwFITD, then a 32-character inline name buffer; it is 40 bytes
 * under the default Ansi charset.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Seek
{
    public uint dwUserID; //用户id
    public uint dwFITD; //战队ID，没有则为0，用来查询战队列表
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cFightTeamName; //名字前缀，查询者战队名字
}
