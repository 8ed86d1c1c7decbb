/*
 * Three uints, then a 32-character ByValTStr nickname cut to 31 characters plus the terminator; 44
 * bytes in all.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeamMember_ARG
{
    ///用户UID
    public uint dwUserID;
    /// 军团id
    public uint dwFTID;
    /// 要操作的玩家
    public uint dwPlayerID;
    /// 要操作的玩家昵称
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cNickName;
}
