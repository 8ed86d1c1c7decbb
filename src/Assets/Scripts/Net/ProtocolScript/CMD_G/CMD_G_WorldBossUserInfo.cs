/*
 * One damage-ranking row: the user, a 32-byte nickname, the damage dealt, the damage share and the
 * rank.
 */
using System.Runtime.InteropServices;

/// 世界BOSS伤害排行
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_WorldBossUserInfo
{
    public uint dwUserID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] cNickName;
    public int iHurtValue;
    public float fHurtPercent;
    public int iRanking;
}
