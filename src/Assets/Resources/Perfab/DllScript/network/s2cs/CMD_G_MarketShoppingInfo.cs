/*
 * User ID, market type, goods ID and remaining stock, 16 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MarketShoppingInfo
{
    public uint dwUserID;
    public int iMarketType;     // 哪种类型的市场出售 1，小小市场；2，大黑市 
    public int iGoodsID;        // 当前商品的ID
    public int iNum;            // 剩余库存, 主要是为了更新大黑市如果售罄，那么马上刷新
}
