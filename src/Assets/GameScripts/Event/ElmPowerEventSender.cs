/*
 * Sends element-power requests to the server. Start stores the instance in a static field, so
 * Sender stays null until some instance has started. If several instances start, the last one is
 * kept. Each public method either takes a request struct or builds one with the local user ID. It
 * then serializes the struct through SendMessage under MAIN_G_ELEMENT_POWER with its own sub code,
 * and logs the request.
 */
using UnityEngine;
using System;
using System.Text;

public class ElmPowerEventSender : MonoBehaviour
{
    private static ElmPowerEventSender mSender;
    public static ElmPowerEventSender Sender { get { return mSender; } }

    // Use this for initialization
    void Start()
    {
        mSender = this;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The struct constraint matches Converter.Struct2Bytes. Every call here uses the same main
    /// code, so only the sub code varies.
    /// </summary>
    public void SendMessage<T>(T st, CMD_GAME sub)
        where T : struct
    {
        HandleGameNetMessage.SendNetData(Converter.Struct2Bytes<T>(st), CMD_GAME.MAIN_G_ELEMENT_POWER, sub);
    }

    public void SendBattleFlagUpgrade(int iType)
    {
        CMD_G_BattleFlagUpgrade x1 = new CMD_G_BattleFlagUpgrade { dwUserID = PlayerData.MyData.UserID, iType = iType };
        SendMessage(x1, CMD_GAME.SUB_G_BATTLE_FLAG_UPGRADE);
        UnityEngine.Debug.Log("Send Req: Flag Upgrade " + iType);
    }

    public void SendEatElement(CMD_G_EatElm st)
    {
        SendMessage(st, CMD_GAME.SUB_G_EAT_ELM);
        UnityEngine.Debug.Log("Send Req: Eat Elm " + st.iIdxSrc + " --> " + st.iIdxDst);
    }

    public void SendEatSomeElement(CMD_G_EatSomeElm st)
    {
        SendMessage(st, CMD_GAME.SUB_G_EAT_SOMEELM);
        StringBuilder sb = new StringBuilder();
        // Zero IDs in the target array are not logged, so the log shows only the targets that are
        // filled in.
        foreach (var id in st.arrayDst)
            if (id != 0)
                sb.Append(id).Append(' ');
        UnityEngine.Debug.Log("Send Req: Eat Some Elm " + st.iIdxSrc + " --> " + sb.ToString());
    }

    public void SendEatAllElement(CMD_G_EatAllElm st)
    {
        SendMessage(st, CMD_GAME.SUB_G_EAT_ALLELM);
        UnityEngine.Debug.Log("Send Req: Eat All Elm");
    }

    public void SendEquipElement(CMD_G_EquipElm st)
    {
        SendMessage(st, CMD_GAME.SUB_G_EQUIP_ELM);
        UnityEngine.Debug.Log(string.Format("Send Req: Equip Elm [{0}] = {1} -> {2}", st.iType, st.iSlotFrom, st.iSlotTo));
    }

    public void SendIncElmSlot()
    {
        // Each request asks for a fixed 4 more slots.
        CMD_G_IncBagSlot x0 = new CMD_G_IncBagSlot { dwUserID = PlayerData.MyData.UserID, iCount = 4, };
        SendMessage(x0, CMD_GAME.SUB_G_INC_ELMSLOT);
    }
}
