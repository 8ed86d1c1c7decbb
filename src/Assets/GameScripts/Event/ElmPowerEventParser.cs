/*
 * Handles the server's replies under the element-power main message: battle flag upgrades, element
 * gem feeding and equipping, element attributes, element inventory changes, item use and element
 * slot purchases. Each listed sub-message has a private handler of the same name that takes the
 * raw network message. A handler decodes the payload with Converter, writes the result into
 * PlayerData.MyData under a DATANAME table and key, and then redraws ElmWndPower through
 * MasterWnd.UpdateDisplay. Failure replies look up their text by fail code and show a toast or
 * message box instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class ElmPowerEventParser : EventParser
{
    public override CMD_GAME MainMessage { get { return CMD_GAME.MAIN_G_ELEMENT_POWER; } }

    /// <summary>
    /// A new list is built on every read, so callers can change it without touching this parser.
    /// </summary>
    public override List<CMD_GAME> listSubMessages
    {
        get
        {
            List<CMD_GAME> list = new List<CMD_GAME>();
            list.Add(CMD_GAME.SUB_G_BATTLE_FLAG_UPGRADE_SUC);
            list.Add(CMD_GAME.SUB_G_BATTLE_FLAG_UPGRADE_FAIL);
            list.Add(CMD_GAME.SUB_G_EAT_ELM_SUC);
            list.Add(CMD_GAME.SUB_G_EAT_ELM_FAIL);
            list.Add(CMD_GAME.SUB_G_EQUIP_ELM_SUC);
            list.Add(CMD_GAME.SUB_G_EQUIP_ELM_FAIL);
            list.Add(CMD_GAME.SUB_G_ELM_ATTR);
            list.Add(CMD_GAME.SUB_G_ELMPOWER_INFO);
            list.Add(CMD_GAME.SUB_G_ELM_CHANGE);
            list.Add(CMD_GAME.SUB_G_USE_ITEM_SUC);
            list.Add(CMD_GAME.SUB_G_INC_ELMSLOT_SUC);
            list.Add(CMD_GAME.SUB_G_INC_ELMSLOT_FAIL);            
            return list;
        }
    }

    #region 战旗升级
    /// <summary>
    /// The upgrade is applied only when the reply carries the local user's ID; any other ID just
    /// logs an error. The new level is stored under BATTLE_FLAG, keyed by flag type.
    /// </summary>
    private void SUB_G_BATTLE_FLAG_UPGRADE_SUC(CMD_Net_Mes nm)
    {
        CMD_G_BattleFlagUpgradeSuc info = Converter.Bytes2Struct<CMD_G_BattleFlagUpgradeSuc>(nm.byteData);
        if (info.dwUserID == PlayerData.MyData.UserID)
        {
            CMD_G_BattleFlag x7 = new CMD_G_BattleFlag() { iType = info.iType, iLevel = info.iFlagLevel };
            PlayerData.MyData[(int)DATANAME.BATTLE_FLAG, (long)info.iType] = x7;
            MasterWnd.UpdateDisplay<ElmWndPower>(x7);

            XMap<long, System.ValueType> dictArmy = PlayerData.MyData.GetDict((int)DATANAME.ARMY);
            // The loop stops at the first army whose unit maps to the upgraded flag type, so at
            // most one toast is shown even when several armies share that flag.
            foreach (CMD_G_ArmyInfo x6 in dictArmy.Values)
            {
                if (ElmWndPower.UnitID2FlagID(x6.iArmyID) == x7.iType)
                {
                    string szArmyName = null;
                    // The army matching the master's own occupation is named with the master's
                    // name; every other army takes its name from the script table.
                    if (x6.iArmyID == TownMain.GetMasterInfo().iOccupation)
                    {
                        szArmyName = TownMain.MasterName;
                    }
                    else
                    {
                        G_Army x = new G_Army();
                        ScriptInfo.GetArmyBase(x6.iArmyID, ref x);
                        szArmyName = Converter.Bytes2String(x.cArmyName);
                    }
                    Toast.Show(UILabelEx.Format("[00FF00]{0}[-]的战旗等级提升到{1}级", UILabelEx.Get(szArmyName), x7.iLevel));
                    break;
                }
            }
        }
        else
        {
            Debug.LogError("User ID Error!!");
        }
    }

    private void SUB_G_BATTLE_FLAG_UPGRADE_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_BattleFlagUpgradeFail info = Converter.Bytes2Struct<CMD_G_BattleFlagUpgradeFail>(nm.byteData);
        // The fail code is an index into the shared error text table.
        Toast.Error(GSTR.dictErrorInfo, (int)info.enFail);
    }
    #endregion

    #region 元素宝石
    private void SUB_G_EAT_ELM_SUC(CMD_Net_Mes nm)
    {
        CMD_G_EatElmSuc info = Converter.Bytes2Struct<CMD_G_EatElmSuc>(nm.byteData);
        if (info.dwUserID == PlayerData.MyData.UserID)
        {
            // The old level and experience are kept before the overwrite so the result dialog can
            // show the change. The updated record is then stored back under the same key.
            CMD_G_ElmAttr elmInfo = PlayerData.MyData.GetData<CMD_G_ElmAttr>((int)DATANAME.ELM_ATTR, info.key);
            
            int iOldElmLevel = elmInfo.iLevel;
            int iOldElmExp = elmInfo.iExp;

            elmInfo.iLevel = info.iLevel;
            elmInfo.iExp = info.iExp;
            PlayerData.MyData[(int)DATANAME.ELM_ATTR, elmInfo.key] = elmInfo;

            MasterWnd.UpdateDisplay<ElmWndPower>(elmInfo);

            // The dialog gets the old level and experience, the crit value and the result code.
            // The new values are read from the stored record.
            DlgElmEatResult.Create(Unit.goTemp, info.key, iOldElmLevel, iOldElmExp, info.nCrit, info.enRet);
        }
    }

    private void SUB_G_EAT_ELM_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_EatElmFail info = Converter.Bytes2Struct<CMD_G_EatElmFail>(nm.byteData);
        Toast.Show(UILabelEx.Get(GSTR.dictErrorInfo[(int)info.enFail]));
        // After a failure the window is redrawn from the whole stored element inventory.
        MasterWnd.UpdateDisplay<ElmWndPower>(PlayerData.MyData.GetDict((int)DATANAME.ELM_ENV));
    }

    private void SUB_G_EQUIP_ELM_SUC(CMD_Net_Mes nm)
    {
        // An equip success carries the same item-record array as an element change, so it reuses
        // that handler.
        SUB_G_ELM_CHANGE(nm);
    }

    private void SUB_G_EQUIP_ELM_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_EquipElmFail info = Converter.Bytes2Struct<CMD_G_EquipElmFail>(nm.byteData);
        Toast.Show(UILabelEx.Get(GSTR.dictErrorInfo[(int)info.enFail]));
        // This mirrors the feed failure: a toast with the error text, then a redraw from the
        // stored inventory.
        MasterWnd.UpdateDisplay<ElmWndPower>(PlayerData.MyData.GetDict((int)DATANAME.ELM_ENV));
    }
    private void SUB_G_ELM_ATTR(CMD_Net_Mes nm)
    {
        CMD_G_GetElmAttr info = Converter.Bytes2Struct<CMD_G_GetElmAttr>(nm.byteData);
        if (info.dwUserID == PlayerData.MyData.UserID)
        {
            // The server's grade becomes the record's level, and the whole record replaces any
            // entry with that key.
            CMD_G_ElmAttr z = new CMD_G_ElmAttr() { key = info.key, iLevel = info.iGrade, attrs = info.attrs, };
            PlayerData.MyData[(int)DATANAME.ELM_ATTR, z.key] = z;
            MasterWnd.UpdateDisplay<ElmWndPower>(z);
        }
    }
    #endregion

    private void SUB_G_ELMPOWER_INFO(CMD_Net_Mes nm)
    {
        // Decoding goes through the same parse path that MAIN_G_ENTER_ENV uses, which fills
        // ELM_ENV. The window then redraws from that table.
        MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ELMPOWER_INFO, nm);
        MasterWnd.UpdateDisplay<ElmWndPower>(PlayerData.MyData.GetDict((int)DATANAME.ELM_ENV));
    }
    private void SUB_G_ELM_CHANGE(CMD_Net_Mes nm)
    {
        // The payload is an array of item records read from offset 0. A record with ID 0 or count
        // 0 clears its inventory index by storing null. Otherwise the record is stored at that
        // index. For example, {iIndex=3, iID=0} empties slot 3.
        CMD_G_ItemData[] x0 = Converter.Bytes2Structs<CMD_G_ItemData>(nm.byteData, 0);
        foreach (var x1 in x0)
        {
            if (x1.iID == 0 || x1.iCount == 0)
                PlayerData.MyData[(int)DATANAME.ELM_ENV, x1.iIndex] = null;
            else
                PlayerData.MyData[(int)DATANAME.ELM_ENV, x1.iIndex] = x1;
        }
        MasterWnd.UpdateDisplay<ElmWndPower>(x0);
    }

    private void SUB_G_USE_ITEM_SUC(CMD_Net_Mes nm)
    {
        CMD_G_UseItemSuc info = Converter.Bytes2Struct<CMD_G_UseItemSuc>(nm.byteData);
        CMD_G_ItemData z = new CMD_G_ItemData() { key = info.key, iIndex = info.iIndex, iID = info.iItemID, iCount = info.iCount, };

        // The count is taken before and after the store, and the difference goes to the chat tip.
        // If GetElmCount returns 2 before and 5 after, the tip reports 3 items received.
        int iCountOld = ElmWndPower.GetElmCount(z.iID);

        // This uses the same clear rule as SUB_G_ELM_CHANGE: ID 0 or count 0 empties the index.
        if (z.iID == 0 || z.iCount == 0)
            PlayerData.MyData[(int)DATANAME.ELM_ENV, z.iIndex] = null;
        else
            PlayerData.MyData[(int)DATANAME.ELM_ENV, z.iIndex] = z;


        int iCountNew = ElmWndPower.GetElmCount(z.iID);

        MasterWnd.UpdateDisplay<ElmWndPower>(z);

        //获得道具提示
        ChatMessage.UserTipsItemReceive(z.iID, iCountNew - iCountOld);
    }

    private void SUB_G_INC_ELMSLOT_SUC(CMD_Net_Mes nm)
    {
        CMD_G_IncBagSlotSuc info = Converter.Bytes2Struct<CMD_G_IncBagSlotSuc>(nm.byteData);

        // The new slot count and remaining diamonds are written into the master record, which is
        // then applied through SetMasterInfo.
        CMD_G_MasterData x0 = PlayerData.MyData.GetData<CMD_G_MasterData>((int)DATANAME.MY_MASTER);
        x0.iElmSlot = info.nSlot;
        x0.iDiamond = info.iDiamond;
        TownMain.SetMasterInfo(x0, false);

        MasterWnd.UpdateDisplay<ElmWndPower>(null);
    }

    private void SUB_G_INC_ELMSLOT_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_IncBagSlotFail info = Converter.Bytes2Struct<CMD_G_IncBagSlotFail>(nm.byteData);
        // Slot failures use their own error table and an OK message box rather than a toast.
        MessageBox.Show(MessageBox.MB.OK, UILabelEx.Get(GSTR.ErrTxtIncBagSlot[(int)info.enFail]));
    }
}
