/*
 * Three uints, 12 bytes, matching the layout of CMD_G_FightTeamMember_Fire field for field.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeamMember_Transfer
{
    /// 用户UID
    public uint dwUserID;
    /// 军团ID
    public uint dwFTID;
    /// 要被转让的玩家
    public uint dwPlayerID;
}
