/*
 * Builds request structs for shop purchases, black-market refresh, stamina purchase and charge
 * orders, stamping each with PlayerInfo.m_dwGameID as its user id. Each is sent through the
 * generic SendMessage, which converts the struct to bytes and hands them to HandleGameNetMessage
 * with main and sub ids. The charge request uses the same master-event main id and order sub id
 * that ChargeEventParser lists for the order reply.
 */
using UnityEngine;

/// <summary>
/// 商店的请求: 买商品, 花钻石刷新黑市, 充值下单. 挂在城里的 MasterMessage 物体上, 由 MasterMessage.Send(函数名, 参数) 调用.
/// </summary>
public class MarketEventSender : MonoBehaviour
{
    public void SendMessage<T>(T st, CMD_GAME main, CMD_GAME sub)
        where T : struct
    {
        HandleGameNetMessage.SendNetData(Converter.Struct2Bytes<T>(st), main, sub);
    }

    /// 买商品(BuyDialog)
    public void SendBuyGoods(BuyDialog.ST_BuyInfo info)
    {
        CMD_G_MarketShoppingInfo x1 = new CMD_G_MarketShoppingInfo { dwUserID = PlayerInfo.m_dwGameID, iMarketType = info.iMarketType, iGoodsID = info.iID, iNum = info.iCount };
        SendMessage(x1, CMD_GAME.MAIN_G_MARKET_EVENT_CITY, CMD_GAME.SUB_G_MARKET_SHOPPING);
        Debug.Log("Send Req: Buy Goods " + info.iID + " x" + info.iCount);
    }

    /// 花钻石刷新黑市(BlackShop 的确认框)
    public void SendRefreshMarket()
    {
        CMD_G_MarketRefreshRequest x1 = new CMD_G_MarketRefreshRequest { dwUserID = PlayerInfo.m_dwGameID };
        SendMessage(x1, CMD_GAME.MAIN_G_MARKET_EVENT_CITY, CMD_GAME.SUB_G_MARKET_REFRESH_REQUEST);
        Debug.Log("Send Req: Refresh Black Market");
    }

    /// 花钻石买体力(扫荡窗口体力不够时的确认框)
    public void SendBuyStamina(object iDiamond)
    {
        // iDiamond arrives as object and is unboxed as int, so it must hold a boxed int; any other
        // type throws InvalidCastException.
        CMD_G_BuyStamina x1 = new CMD_G_BuyStamina { dwUserID = PlayerInfo.m_dwGameID, iDiamond = (int)iDiamond };
        SendMessage(x1, CMD_GAME.MAIN_G_MARKET_EVENT_CITY, CMD_GAME.SUB_G_MARKET_BUY_STATMINA);
    }

    /// 充值下单(ChargeEntry): 服务器回订单号后支付
    public void SendChargeRequest(int iPID)
    {
        CMD_G_MasterCharge x1 = new CMD_G_MasterCharge { dwUserID = PlayerInfo.m_dwGameID, iPID = iPID };
        SendMessage(x1, CMD_GAME.MAIN_G_MASTER_EVENT_CITY, CMD_GAME.SUB_G_MASTER_CHARGE_ORDER);
        Debug.Log("Send Req: Charge " + iPID);
    }
}
