/*
 * Six ints laid out in declared order, 24 bytes with 4-byte packing.
 */
using System.Runtime.InteropServices;

/// 建筑升级完成
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_UpgradeBuildingFinish
{
    public int iBID;
    public int iGrade;
    public int iXP;
    public int iCivil;
    public int iWorker;
    public int iMaxWorker;
}
