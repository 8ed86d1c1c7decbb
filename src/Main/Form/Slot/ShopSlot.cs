/*
 * Shop goods slot. Whenever an item is put into the slot itself, InitPrice picks a goods table by
 * the item's owner index and sets the shop type. It then derives the price, the currency icon and
 * whether the player can buy the item.
 */
using UnityEngine;

/** 商品格子(商店/商城/黑店): 道具数据的 iIndex 是商品来源(EItemOwner), iID 是商品ID; 价格从商品表读取 */
public class ShopSlot : ItemSlot
{
    public UISprite icoMoney; // 价格的货币图标
    public UILabel lbPrice;

    public ShopWnd.ShopType Type = ShopWnd.ShopType.Normal;
    public int priceGold;
    public int priceDiamond;
    public int priceItemID;
    public int priceItemNum;
    public bool bBuyable = true; // 买得起并且有货

    /// 购买请求中的商品ID
    public int BuyID { get { return Obj ? Obj.Data.iID : 0; } }

    public override Item AddObj(CMD_G_ItemData data, GameObject parent = null)
    {
        Item item = base.AddObj(data, parent);
        // Copies placed in another parent, such as the drag panel, do not recompute the price.
        if (parent == null || parent == gameObject)
        {
            InitPrice(ref data);
        }
        return item;
    }

    /// 商品提示的购买按钮: 选数量购买
    void OnButtonBuy(GameObject go)
    {
        BuyDialog.Show(this);
    }

    void InitPrice(ref CMD_G_ItemData data)
    {
        // All prices are reset first, so a goods ID missing from its table ends up with a price of
        // 0.
        priceGold = priceDiamond = priceItemID = priceItemNum = 0;
        switch ((EItemOwner)data.iIndex)
        {
            case EItemOwner.EIO_MARKET_MALL:
                {
                    // Mall goods take only a diamond price, so they always go through the diamond
                    // branch below.
                    Type = ShopWnd.ShopType.Mall;
                    G_MarketMallGoods goods = new G_MarketMallGoods();
                    if (ScriptInfo.GetMarketMallGood(data.iID, ref goods))
                        priceDiamond = goods.iDiamod;
                }
                break;
            case EItemOwner.EIO_MARKET_BLACK:
                {
                    Type = ShopWnd.ShopType.Black;
                    G_MarketBlackGoods goods = new G_MarketBlackGoods();
                    if (ScriptInfo.GetMarketBlackGood(data.iID, ref goods))
                    {
                        priceGold = goods.iGold;
                        priceDiamond = goods.iDiamod;
                    }
                }
                break;
            default:
                {
                    Type = ShopWnd.ShopType.Normal;
                    G_MarketNormalGoods goods = new G_MarketNormalGoods();
                    if (ScriptInfo.GetMarketNormalGood(data.iID, ref goods))
                    {
                        priceGold = goods.iGold;
                        priceDiamond = goods.iDiamod;
                    }
                }
                break;
        }

        CMD_G_MasterData master = TownMain.GetMasterInfo();
        int price;
        // A nonzero gold price wins. For example, gold 500 with diamonds 20 shows 500 with icon 1
        // and checks the player's gold. Diamonds are used only when the gold price is 0.
        if (priceGold != 0)
        {
            price = priceGold;
            bBuyable = master.iGold >= priceGold;
            if (icoMoney) icoMoney.spriteName = CRes.dictIconName[1];
        }
        else
        {
            price = priceDiamond;
            bBuyable = master.iDiamond >= priceDiamond;
            if (icoMoney) icoMoney.spriteName = CRes.dictIconName[2];
        }
        // 限购的商品卖完了
        if (data.iCount == 0 && Type != ShopWnd.ShopType.Normal)
        {
            bBuyable = false;
        }
        if (lbPrice)
        {
            lbPrice.text = GlobalMethod.FormatValue(price);
            // Red price text marks goods the player cannot buy.
            lbPrice.color = bBuyable ? Color.white : Color.red;
        }
    }
}
