/*
 * Two ints in declared order, 8 bytes with 4-byte packing.
 */
using System.Runtime.InteropServices;

/// 建筑升级加速成功
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_UpgradeBuildSpeedUpSuc
{
    public int iBuildID;
    ///剩余钻石
    public int iDiamod;
}
