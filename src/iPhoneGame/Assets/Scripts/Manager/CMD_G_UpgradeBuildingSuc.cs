/*
 * A uint user ID followed by seven ints, 32 bytes in declared order with 4-byte packing.
 */
using System.Runtime.InteropServices;

/// 建筑开始升级
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_UpgradeBuildingSuc
{
    public uint dwUserID;
    public int iBID;
    ///升级所需时间
    public int iLastingTime;
    public int iGold;
    public int iFood;
    public int iDiamod;
    public int iWorker;
    public int iMaxWorker;
}
