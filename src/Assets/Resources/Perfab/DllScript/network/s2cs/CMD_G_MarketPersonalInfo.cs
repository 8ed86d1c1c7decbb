/*
 * Goods ID, count, type and the iNum list selector: four ints in 16 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MarketPersonalInfo
{
    public int iGoodsID;
    public int iGoodsCount;
    public int iType;
    public int iNum;           // 标志当前这条请求是属于哪个列表类型的，根据这个判断调用哪个讲道具插入到小小市场还是大黑市
}
