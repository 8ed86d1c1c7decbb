/*
 * Market type, goods ID and stock count as three ints, 12 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MarketGoodsInfo
{
    public int iMarketType;    // 哪种类型的市场出售 1，小小市场；2，大黑市 
    public int iGoodsID;       // 物品id
    public int iNum;           // 当前库存数量
}
