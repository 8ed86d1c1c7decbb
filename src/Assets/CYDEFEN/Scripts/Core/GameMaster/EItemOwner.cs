/// 道具数据(CMD_G_ItemData.iIndex)的所属: 没有, 或者是商店的商品(普通商店/商城/黑店)
public enum EItemOwner
{
    /// <summary>
    /// Zero means no owner; the three shops use distinct negative values.
    /// </summary>
    EIO_NONE = 0,
    EIO_MARKET_NORMAL = -101,
    EIO_MARKET_MALL = -102,
    EIO_MARKET_BLACK = -103,
}
