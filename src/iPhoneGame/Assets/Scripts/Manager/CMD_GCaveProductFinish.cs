/*
 * Sequential layout with 4-byte packing makes this a flat 24-byte block of six ints.
 */
using System.Runtime.InteropServices;

/// 洞穴收获完成(收获的物品和数量)
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_GCaveProductFinish
{
    public int iBuildID;
    public int iGold;
    public int iFood;
    public int iWorker;
    public int iGoods;
    public int iCount;
}
