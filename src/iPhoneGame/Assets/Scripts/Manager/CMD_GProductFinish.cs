/*
 * Six ints in declared order with 4-byte packing, 24 bytes in all.
 */
using System.Runtime.InteropServices;

/// 建筑收获完成(玩家收获后的资源)
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_GProductFinish
{
    public int iBuildID;
    public int iGold;
    public int iFood;
    public int iWorker;
    public int iCivil;
    public int iExperience;
}
