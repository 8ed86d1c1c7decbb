/*
 * A building ID followed by a failure-reason enum, in declared order.
 */
using System.Runtime.InteropServices;

/// 建筑升级加速失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_UpgradeBuildSpeedUpFail
{
    public int iBuildID;
    public ENUM_UpgradeBuildSpeedUpFail ubsf;
}
