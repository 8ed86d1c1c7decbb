/*
 * Carries the gold, diamonds and current experience from a world boss battle.
 */
using System.Runtime.InteropServices;

/// 世界BOSS战斗奖励
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_WorldBossBattleReward
{
    public int iGold;
    public int iDiamod;
    public int iCurrentExp;
}
