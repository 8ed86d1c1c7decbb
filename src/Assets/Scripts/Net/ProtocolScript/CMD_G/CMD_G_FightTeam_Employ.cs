/*
 * Three uints, 12 bytes, the same shape as CMD_G_FightTeamMember_Fire.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Employ
{
    ///用户UID
    public uint dwUserID;
    ///军团ID
    public uint dwFTID;
    ///任命的玩家ID
    public uint dwPlayerID;
}
