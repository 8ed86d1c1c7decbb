/*
 * Handles the four charge replies under the master event main message; each handler is named after
 * one sub-message in listSubMessages. An order reply is decoded, and its trimmed order number is
 * passed with the product id to ChargeWnd.CallPayEntry. A success reply stores the new diamond
 * total in the master data, shows a toast and refreshes ChargeWnd. Fail and timeout replies only
 * show a toast.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 充值的回应: 订单号(去支付), 到账, 失败, 超时
/// </summary>
public class ChargeEventParser : EventParser
{
    public override CMD_GAME MainMessage { get { return CMD_GAME.MAIN_G_MASTER_EVENT_CITY; } }

    public override List<CMD_GAME> listSubMessages
    {
        get
        {
            List<CMD_GAME> list = new List<CMD_GAME>();
            list.Add(CMD_GAME.SUB_G_MASTER_CHARGE_ORDER);
            list.Add(CMD_GAME.SUB_G_MASTER_CHARGE_SUC);
            list.Add(CMD_GAME.SUB_G_MASTER_CHARGE_FAIL);
            list.Add(CMD_GAME.SUB_G_MASTER_CHARGE_TIMEOUT);
            return list;
        }
    }

    // 订单号: 去支付
    private void SUB_G_MASTER_CHARGE_ORDER(CMD_Net_Mes nm)
    {
        CMD_G_MasterChargeOrder order = Converter.Bytes2Struct<CMD_G_MasterChargeOrder>(nm.byteData);
        ChargeWnd.CallPayEntry(order.iPID, Converter.RealTrim(order.cOrderNo));
    }

    // 到账
    private void SUB_G_MASTER_CHARGE_SUC(CMD_Net_Mes nm)
    {
        CMD_G_MasterChargeSuc info = Converter.Bytes2Struct<CMD_G_MasterChargeSuc>(nm.byteData);
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        // The server's diamond total replaces the local value rather than being added to it.
        master.iDiamond = info.iDiamond;
        TownMain.SetMasterInfo(master);

        Toast.Show(UILabelEx.Get("充值成功"));
        MasterWnd.UpdateDisplay<ChargeWnd>(null);
    }

    private void SUB_G_MASTER_CHARGE_FAIL(CMD_Net_Mes nm)
    {
        Toast.Show(UILabelEx.Get("充值失败"));
    }

    private void SUB_G_MASTER_CHARGE_TIMEOUT(CMD_Net_Mes nm)
    {
        Toast.Show(UILabelEx.Get("订单已超时，请重新充值"));
    }
}
