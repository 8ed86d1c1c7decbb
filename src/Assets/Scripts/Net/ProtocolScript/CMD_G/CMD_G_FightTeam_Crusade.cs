/*
 * Two uints, then three inline uints, 20 bytes; dwPlayerID should hold exactly three entries.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Crusade
{
    /// 用户UID
    public uint dwUserID;
    /// 军团ID
    public uint dwFTID;
    /// 要任命的玩家ID
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public uint[] dwPlayerID;
}
