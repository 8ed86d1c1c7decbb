/*
 * Reward totals as five ints, two 16-slot int arrays and a star count: 20 + 64 + 64 + 4 = 152
 * bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightingReward
{
    public int iExperience;
    public int iGold;
    public int iDiamond;
    public int iPotential;
    public int iSkillPoint;

    /// <summary>
    /// When marshaled into native memory this array must hold exactly 16 elements, or the marshaler
    /// throws; iGoodsCount has the same rule.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public int[] iGoods;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public int[] iGoodsCount;

    public int iStarCount;
}
