/*
 * Six ints laid out in declared order, 24 bytes with 4-byte packing.
 */
using System.Runtime.InteropServices;

/// 洞穴生产成功
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_CaveProductSuc
{
    public int iBID;
    public int iTime;
    public int iWorker;
    public int iGold;
    public int iDiamod;
    public int iStamina;
}
