/*
 * User ID, a count and six goods IDs kept as separate int fields rather than an array, 32 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MarketRefreshBlack
{
    public uint dwUserID;       
    public int iNum;            // 哪个道具出现的次数
    /// <summary>
    /// The six IDs sit at offsets 8 through 28, the same bytes an int[6] ByValArray would take, so
    /// adding or removing one changes the struct size by 4.
    /// </summary>
    public int iGoodsID1;           // 当前商品的ID
    public int iGoodsID2;           // 当前商品的ID
    public int iGoodsID3;           // 当前商品的ID
    public int iGoodsID4;           // 当前商品的ID
    public int iGoodsID5;           // 当前商品的ID
    public int iGoodsID6;           // 当前商品的ID
}
