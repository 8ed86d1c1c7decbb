/*
 * Handles replies under the master event main message. listSubMessages is rebuilt on each read
 * from the listed reply ids plus listEnterData. Each enter-data handler forwards its message to
 * MasterMessage.Parse with the main id MAIN_G_ENTER_ENV. Success handlers decode the struct, write
 * the change into PlayerData or into the master data from TownMain, then refresh the window if it
 * is open. Failure handlers decode a fail code and pass it to Toast.Error with the matching text
 * map.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 领主事件(MAIN_G_MASTER_EVENT_CITY)的回复: 别的领主的信息, 领主升级, 学天赋, 强化装备, 镶嵌宝石, 使用称号, 消除冷却, 签到奖励的成功和失败, 使用道具的成功和失败, 开启符文袋得到的东西; 进入游戏时领主的数据.
/// </summary>
public class MasterEventParser : EventParser
{
    public override CMD_GAME MainMessage { get { return CMD_GAME.MAIN_G_MASTER_EVENT_CITY; } }

    public override List<CMD_GAME> listSubMessages
    {
        get
        {
            List<CMD_GAME> list = new List<CMD_GAME>();
            list.Add(CMD_GAME.SUB_G_MASTER_ANOTHER_INFO);
            list.Add(CMD_GAME.SUB_G_MASTER_UPGRADE_SUC);
            list.Add(CMD_GAME.SUB_G_MASTER_UPGRADE_FAIL);
            list.Add(CMD_GAME.SUB_G_LEARN_TALENT_SUC);
            list.Add(CMD_GAME.SUB_G_LEARN_TALENT_FAIL);
            list.Add(CMD_GAME.SUB_G_SMITHING_EQUIP_SUC);
            list.Add(CMD_GAME.SUB_G_SMITHING_EQUIP_FAIL);
            list.Add(CMD_GAME.SUB_G_EMBED_EQUIP_SUC);
            list.Add(CMD_GAME.SUB_G_EMBED_EQUIP_FAIL);
            list.Add(CMD_GAME.SUB_G_CHEST_ITEM);
            list.Add(CMD_GAME.SUB_G_TITLE_LIST);
            list.Add(CMD_GAME.SUB_G_TITLE_DATA);
            list.Add(CMD_GAME.SUB_G_ACTIVE_TITLE);
            list.Add(CMD_GAME.SUB_G_TITLE_USE_SUC);
            list.Add(CMD_GAME.SUB_G_TITLE_USE_FAIL);
            list.Add(CMD_GAME.SUB_G_CLEAR_CD_SUC);
            list.Add(CMD_GAME.SUB_G_CLEAR_CD_FAIL);
            list.Add(CMD_GAME.SUB_G_USE_ITEM_FAIL);
            list.Add(CMD_GAME.SUB_G_USE_ITEM_SUC);
            list.Add(CMD_GAME.SUB_G_SIGN_REWARD_SUC);
            list.Add(CMD_GAME.SUB_G_SIGN_REWARD_FAIL);
            list.AddRange(listEnterData);
            return list;
        }
    }

    /// 进入游戏时(MAIN_G_ENTER_ENV)的领主数据, 由 MasterMessage.Parse 存进 PlayerData
    static readonly CMD_GAME[] listEnterData =
    {
        CMD_GAME.SUB_G_BUTTLE_STATUS_INFO, CMD_GAME.SUB_G_SIGN_INFO, CMD_GAME.SUB_G_SKILL_INFO, CMD_GAME.SUB_G_TALENT_INFO,
        CMD_GAME.SUB_G_ITEM_INFO, CMD_GAME.SUB_G_EQUIP_INFO, CMD_GAME.SUB_G_ARMY_INFO, CMD_GAME.SUB_G_BUFF_INFO, CMD_GAME.SUB_G_COOLDOWN_INFO,
        CMD_GAME.SUB_G_ELMATTR_INFO, CMD_GAME.SUB_G_BATTLEFLAG_INFO, CMD_GAME.SUB_G_RANKINGLIST_INFO,
        CMD_GAME.SUB_G_FUNCTION_OPEN, CMD_GAME.SUB_G_DAILY_QUEST,
    };

    /// <summary>
    /// These fourteen handlers, one per listEnterData id, differ only in sub id. Each hands Parse
    /// MAIN_G_ENTER_ENV rather than the main id it arrived under.
    /// </summary>
    private void SUB_G_BUTTLE_STATUS_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_BUTTLE_STATUS_INFO, nm); }
    private void SUB_G_SIGN_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_SIGN_INFO, nm); }
    private void SUB_G_SKILL_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_SKILL_INFO, nm); }
    private void SUB_G_TALENT_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_TALENT_INFO, nm); }
    private void SUB_G_ITEM_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ITEM_INFO, nm); }
    private void SUB_G_EQUIP_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_EQUIP_INFO, nm); }
    private void SUB_G_ARMY_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ARMY_INFO, nm); }
    private void SUB_G_BUFF_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_BUFF_INFO, nm); }
    private void SUB_G_COOLDOWN_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_COOLDOWN_INFO, nm); }
    private void SUB_G_ELMATTR_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ELMATTR_INFO, nm); }
    private void SUB_G_BATTLEFLAG_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_BATTLEFLAG_INFO, nm); }
    private void SUB_G_RANKINGLIST_INFO(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_RANKINGLIST_INFO, nm); }
    private void SUB_G_FUNCTION_OPEN(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_FUNCTION_OPEN, nm); }
    private void SUB_G_DAILY_QUEST(CMD_Net_Mes nm) { MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_DAILY_QUEST, nm); }

    /// <summary>
    /// Each map pairs one reply's fail codes with the text Toast.Error shows. The data-error codes
    /// across the maps share GSTR.ERR_NET_MSG_DATA_ERROR.
    /// </summary>
    static readonly XMap<ENUM_LevelUpgradeFail, string> dictUpgradeFail = new XMap<ENUM_LevelUpgradeFail, string>
    {
        {ENUM_LevelUpgradeFail.LUF_NO_XP, "经验不足"},
        {ENUM_LevelUpgradeFail.LUF_NO_NEXT_UPGRADE, "已经是最高等级"},
    };

    static readonly XMap<ENUM_UseTitleFail, string> dictTitleFail = new XMap<ENUM_UseTitleFail, string>
    {
        {ENUM_UseTitleFail.EUT_NOT_ACTIVE, "尚未获得这个称号"},
        {ENUM_UseTitleFail.EUT_DATA_ERROR, GSTR.ERR_NET_MSG_DATA_ERROR},
        {ENUM_UseTitleFail.EUT_TO_TIME, "称号已到期"},
    };

    static readonly XMap<ENUM_LearnTalentFail, string> dictTalentFail = new XMap<ENUM_LearnTalentFail, string>
    {
        {ENUM_LearnTalentFail.ELT_DATA_ERROR, GSTR.ERR_NET_MSG_DATA_ERROR},
        {ENUM_LearnTalentFail.ELT_NO_POINT, "天赋点不足"},
        {ENUM_LearnTalentFail.ELT_NO_PREV_TALENT, "请先激活前一个神器"},
        {ENUM_LearnTalentFail.ELT_NO_MASTER_GRADE, "领主等级不足"},
        {ENUM_LearnTalentFail.ELT_NO_NEED, "材料不足"},
    };

    static readonly XMap<ENUM_SmithingEquipFail, string> dictSmithingFail = new XMap<ENUM_SmithingEquipFail, string>
    {
        {ENUM_SmithingEquipFail.ESE_DATA_ERROR, GSTR.ERR_NET_MSG_DATA_ERROR},
        {ENUM_SmithingEquipFail.ESE_NO_GOLD, "金币不足"},
        {ENUM_SmithingEquipFail.ESE_NO_DIAMOND, "钻石不足"},
        {ENUM_SmithingEquipFail.ESE_NO_ITEM, "装备不存在"},
        {ENUM_SmithingEquipFail.ESE_MAX_LEVEL, "装备已强化到最高等级"},
        {ENUM_SmithingEquipFail.ESE_COOLDOWN, "强化冷却中"},
    };

    static readonly XMap<ENUM_EmbedEquipFail, string> dictEmbedFail = new XMap<ENUM_EmbedEquipFail, string>
    {
        {ENUM_EmbedEquipFail.EEE_DATA_ERROR, GSTR.ERR_NET_MSG_DATA_ERROR},
        {ENUM_EmbedEquipFail.EEE_NO_SLOT, "没有合适的宝石孔"},
        {ENUM_EmbedEquipFail.EEE_SAME_GEM, "已经镶嵌了相同的宝石"},
    };

    static readonly XMap<ENUM_ClearCDFail, string> dictClearCDFail = new XMap<ENUM_ClearCDFail, string>
    {
        {ENUM_ClearCDFail.ECC_DATA_ERROR, GSTR.ERR_NET_MSG_DATA_ERROR},
        {ENUM_ClearCDFail.ECC_NO_DIAMOND, "钻石不足"},
    };

    static readonly XMap<ENUM_SignRewardFail, string> dictSignFail = new XMap<ENUM_SignRewardFail, string>
    {
        {ENUM_SignRewardFail.ESR_DATA_ERROR, GSTR.ERR_NET_MSG_DATA_ERROR},
        {ENUM_SignRewardFail.ESR_NO_SLOT, "背包已满！"},
        {ENUM_SignRewardFail.ESR_RECIEVED, "今日的奖励已领取"},
        {ENUM_SignRewardFail.ESR_EXPIRED, "只能领取今天的奖励"},
    };

    /// 别的领主的信息(WndMasterInfo.SendMessage 的回复): 领主信息窗口
    private void SUB_G_MASTER_ANOTHER_INFO(CMD_Net_Mes nm)
    {
        // The decoded info goes straight to WndMasterInfo.Show; nothing is stored.
        PVPUserInfo info = Converter.Bytes2Struct<PVPUserInfo>(nm.byteData);
        WndMasterInfo.Show(0, info);
    }

    #region 领主升级
    private void SUB_G_MASTER_UPGRADE_SUC(CMD_Net_Mes nm)
    {
        // Level and experience are stored in the master data before UpdateLayout and the upgrade
        // window run, so anything they read from TownMain already has the new level.
        CMD_G_LevelUpgradeSuc info = Converter.Bytes2Struct<CMD_G_LevelUpgradeSuc>(nm.byteData);
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        master.iGrade = info.iLevel;
        master.iGradeXp = info.iXp;
        TownMain.SetMasterInfo(master, false);
        MainUI.UpdateLayout(null);
        MasterUpgradeWnd.Create(info.iLevel);
    }

    private void SUB_G_MASTER_UPGRADE_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_LevelUpgradeFail info = Converter.Bytes2Struct<CMD_G_LevelUpgradeFail>(nm.byteData);
        Toast.Error(dictUpgradeFail, info.ucf);
    }
    #endregion

    #region 天赋
    private void SUB_G_LEARN_TALENT_SUC(CMD_Net_Mes nm)
    {
        CMD_G_LearnTalentSuc info = Converter.Bytes2Struct<CMD_G_LearnTalentSuc>(nm.byteData);
        // A reply for another user id is dropped before anything is written.
        if (info.dwUserID != PlayerData.MyData.UserID)
            return;

        // Stores a fresh record marked Active. Any talent fields other than id and status are left
        // at their default values.
        PlayerData.MyData[(int)MASTER_DATA.TALENT, info.iTalentID] = new CMD_G_TalentData { iID = info.iTalentID, iStatus = (int)Talent.StatusType.Active };
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        master.iPotential = info.iTalentNum;     // 剩下的天赋点
        TownMain.SetMasterInfo(master, false);

        // The window is touched only if it is open, and the gain animation starts before the
        // redraw.
        MasterTalent wnd = MasterWnd.GetInstance<MasterTalent>();
        if (wnd != null)
        {
            wnd.AnimationGainTalent(info.iTalentID);
            wnd.UpdateDisplay(null);
        }
    }

    private void SUB_G_LEARN_TALENT_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_LearnTalentFail info = Converter.Bytes2Struct<CMD_G_LearnTalentFail>(nm.byteData);
        Toast.Error(dictTalentFail, info.enFail);
    }
    #endregion

    #region 强化, 镶嵌
    private void SUB_G_SMITHING_EQUIP_SUC(CMD_Net_Mes nm)
    {
        CMD_G_SmithingEquipSuc info = Converter.Bytes2Struct<CMD_G_SmithingEquipSuc>(nm.byteData);
        // The new level is stored before the window is touched. With the smithing window open it
        // animates and redraws for this equipment; otherwise a success toast is shown instead.
        CMD_G_EquipData equip = SetEquipLevel(info.key, info.iLevel);

        MasterSmithing wnd = MasterWnd.GetInstance<MasterSmithing>();
        if (wnd != null)
        {
            wnd.PlayAnimation();
            wnd.UpdateDisplay(equip);
        }
        else
        {
            Toast.Success(CMD_GAME.SUB_G_SMITHING_EQUIP_SUC);
        }
    }

    private void SUB_G_SMITHING_EQUIP_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_SmithingEquipFail info = Converter.Bytes2Struct<CMD_G_SmithingEquipFail>(nm.byteData);
        Toast.Error(dictSmithingFail, info.enFail);
    }

    private void SUB_G_EMBED_EQUIP_SUC(CMD_Net_Mes nm)
    {
        CMD_G_EmbedEquipSuc info = Converter.Bytes2Struct<CMD_G_EmbedEquipSuc>(nm.byteData);
        // The fetched record gets the reply's key and gem, and is then written back under
        // info.key; nothing changes in PlayerData until that write.
        CMD_G_EquipData equip = Item.GetEquipData(info.key);
        equip.key = info.key;
        // A slot outside 0..Gem.Length-1 is ignored: iSlot 3 with three holes changes no gem. The
        // record is still stored, and the toast and refresh still happen.
        if (info.iSlot >= 0 && info.iSlot < equip.Gem.Length)
            equip.Gem[info.iSlot] = info.iGemID;
        PlayerData.MyData[(int)DATA_ID.PLAYER_INT_EQUIP, info.key] = equip;

        Toast.Success(CMD_GAME.SUB_G_EMBED_EQUIP_SUC);
        MasterWnd.UpdateDisplay<MasterEmbed>(equip);
    }

    /// <summary>
    /// Fetches the equipment by key, sets its key and level, writes it back to PlayerData and
    /// returns the same record for the window refresh.
    /// </summary>
    static CMD_G_EquipData SetEquipLevel(uint key, int iLevel)
    {
        CMD_G_EquipData equip = Item.GetEquipData(key);
        equip.key = key;
        equip.iLevel = iLevel;
        PlayerData.MyData[(int)DATA_ID.PLAYER_INT_EQUIP, key] = equip;
        return equip;
    }

    private void SUB_G_EMBED_EQUIP_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_EmbedEquipFail info = Converter.Bytes2Struct<CMD_G_EmbedEquipFail>(nm.byteData);
        Toast.Error(dictEmbedFail, info.enFail);
    }
    #endregion

    /// 消除冷却成功: 这个冷却结束, 钻石更新, 强化窗口刷新冷却
    private void SUB_G_CLEAR_CD_SUC(CMD_Net_Mes nm)
    {
        CMD_G_ClearCDSuc info = Converter.Bytes2Struct<CMD_G_ClearCDSuc>(nm.byteData);
        // The cleared cooldown is stored as a fresh record with leftTime 0 for that type. The
        // server's diamond total then replaces the local one, and the smithing window receives the
        // cooldown record.
        CMD_G_CooldownData cd = new CMD_G_CooldownData { iType = info.iType, leftTime = 0 };
        PlayerData.MyData[(int)MASTER_DATA.COOLDOWN, info.iType] = cd;
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        master.iDiamond = info.iDiamond;
        TownMain.SetMasterInfo(master, false);
        MasterWnd.UpdateDisplay<MasterSmithing>(cd);
    }

    private void SUB_G_CLEAR_CD_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_ClearCDFail info = Converter.Bytes2Struct<CMD_G_ClearCDFail>(nm.byteData);
        Toast.Error(dictClearCDFail, info.enFail);
    }

    /// 使用道具失败: 原因(ENUM_UseItemFail)的文字在 GSTR.dictErrorInfo
    private void SUB_G_USE_ITEM_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_UseItemFail info = Converter.Bytes2Struct<CMD_G_UseItemFail>(nm.byteData);
        // Unlike the other failures, this one uses the shared error map, so the fail code is cast
        // to int for it.
        Toast.Error(GSTR.dictErrorInfo, (int)info.enFail);
    }

    /// 使用道具成功: 那一格道具的剩余数量(为 0 时那格空出), 背包(与镶嵌窗口)刷新那一格; 用的是改名卡时改名(ChangeName 记着新名字).
    /// 得到道具(领奖、购买)时服务器也发它: 那一格的新道具(同 ElmPowerEventParser)
    private void SUB_G_USE_ITEM_SUC(CMD_Net_Mes nm)
    {
        CMD_G_UseItemSuc info = Converter.Bytes2Struct<CMD_G_UseItemSuc>(nm.byteData);
        // The slot's old content is read before it is overwritten, so the check below can tell
        // which item was used.
        CMD_G_ItemData used = new CMD_G_ItemData();
        MasterItem.SearchItemData(info.iIndex, ref used);
        CMD_G_ItemData z = new CMD_G_ItemData() { key = info.key, iIndex = info.iIndex, iID = info.iItemID, iCount = info.iCount, };
        // A record with item id 0 or count 0 is stored as null, which empties the slot; otherwise
        // it is boxed. Example: using the last of one card gives iCount 0, so the slot clears.
        PlayerData.MyData[(int)MASTER_DATA.ITEM, z.iIndex] = (z.iID == 0 || z.iCount == 0) ? null : (System.ValueType)z;
        MasterWnd.UpdateDisplay<MasterItem>(z);
        MasterWnd.UpdateDisplay<MasterEmbed>(z);
        if (used.iID == 0)
            return;     // 空格子放进了道具(领奖、购买得到的): 没有用掉什么
        // The type comes from the item that was in the slot, not the new content, because after a
        // last use the slot is empty. Only rename cards and name dyes call ChangeName.UpdateInfo.
        int type = Item.GetBase(used.iID).iTID;
        if (type == (int)Item.Type.RENAME_CARD || type == (int)Item.Type.NAME_DYE)
            ChangeName.UpdateInfo();
    }

    /// 领取签到奖励成功: 今天的奖励已领, 签到窗口把这一天标为已领取
    private void SUB_G_SIGN_REWARD_SUC(CMD_Net_Mes nm)
    {
        CMD_G_SignRewardSuc info = Converter.Bytes2Struct<CMD_G_SignRewardSuc>(nm.byteData);
        // Reads the daily-login record, sets bReward to 1 and writes it back; the window receives
        // nSigned from the reply.
        CMD_G_DailyLogin log = PlayerData.MyData.GetData<CMD_G_DailyLogin>((int)MASTER_DATA.DAILY_LOGIN);
        log.bReward = 1;
        PlayerData.MyData[(int)MASTER_DATA.DAILY_LOGIN] = log;
        MasterWnd.UpdateDisplay<MasterDaily>(info.nSigned);
    }

    private void SUB_G_SIGN_REWARD_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_SignRewardFail info = Converter.Bytes2Struct<CMD_G_SignRewardFail>(nm.byteData);
        Toast.Error(dictSignFail, info.enFail);
    }

    /// 开启符文袋(宝箱)得到的东西: 每项一个 LackRes(种类, ID, 数量)
    private void SUB_G_CHEST_ITEM(CMD_Net_Mes nm)
    {
        // The whole payload is decoded as an array of LackRes from offset 0; a null or empty
        // result opens nothing.
        LackRes[] reses = Converter.Bytes2Structs<LackRes>(nm.byteData, 0);
        if (reses != null && reses.Length > 0)
            OpeningRuneBag.Create(reses);
    }

    #region 称号
    /// 进入游戏时: 全部称号的ID
    private void SUB_G_TITLE_LIST(CMD_Net_Mes nm)
    {
        // The full title list goes into GlobalData, not MyData.
        PlayerData.GlobalData[(int)MASTER_DATA.TITLE] = Converter.Bytes2Struct<CMD_G_TitleList>(nm.byteData);
    }

    /// 进入游戏时: 已获得的称号(没有时是空的一组)
    private void SUB_G_TITLE_DATA(CMD_Net_Mes nm)
    {
        // Replaces the player's title map with an empty one, then reuses the active-title handler
        // on the same payload, so only the titles in this message remain.
        PlayerData.MyData[(int)MASTER_DATA.TITLE] = new XMap<long, System.ValueType>();
        SUB_G_ACTIVE_TITLE(nm);
    }

    /// 获得称号
    private void SUB_G_ACTIVE_TITLE(CMD_Net_Mes nm)
    {
        // A null array changes nothing. Entries with title id 0 are skipped, and bIsUse becomes
        // true for any nonzero value.
        CMD_G_TitleData[] titles = Converter.Bytes2Structs<CMD_G_TitleData>(nm.byteData, 0);
        if (titles == null)
            return;
        foreach (CMD_G_TitleData title in titles)
        {
            if (title.iTitleID != 0)
                PlayerData.MyData[(int)MASTER_DATA.TITLE, title.iTitleID] = new G_TitleData { iTitleID = title.iTitleID, iEffectiveTime = title.iEffectiveTime, bIsUse = title.bIsUse != 0 };
        }
    }

    /// 使用(iType 非0)或取消使用称号: 同一时间只用一个称号
    private void SUB_G_TITLE_USE_SUC(CMD_Net_Mes nm)
    {
        CMD_G_TitleUseSuc info = Converter.Bytes2Struct<CMD_G_TitleUseSuc>(nm.byteData);
        XMap<long, System.ValueType> dictTitle = PlayerData.MyData.GetDict((int)MASTER_DATA.TITLE);
        if (dictTitle == null)
            return;
        // Keys are copied first so the loop can write entries back without enumerating the map it
        // changes.
        foreach (long id in new List<long>(dictTitle.Keys))
        {
            G_TitleData title = (G_TitleData)dictTitle[id];
            // Example: title id 5 with iType 1 sets title 5 in use and every other title not in
            // use. With iType 0 every title ends up not in use. In both cases title 5 gets the new
            // remaining time.
            title.bIsUse = id == info.iTitleID && info.iType != 0;
            if (id == info.iTitleID)
                title.iEffectiveTime = info.iLeftTime;
            dictTitle[id] = title;
        }

        MasterTitle wnd = MasterWnd.GetInstance<MasterTitle>();
        // The window is updated only when it is open and lists this title; its current title id
        // becomes 0 when iType is 0.
        if (wnd != null && wnd.ItemMap.ContainsKey(info.iTitleID))
        {
            wnd.m_CurrUseTitleId = info.iType != 0 ? info.iTitleID : 0;
            wnd.SetButtonEnable(wnd.ItemMap[info.iTitleID].State);
        }
    }

    private void SUB_G_TITLE_USE_FAIL(CMD_Net_Mes nm)
    {
        CMD_G_TitleUseFail info = Converter.Bytes2Struct<CMD_G_TitleUseFail>(nm.byteData);
        Toast.Error(dictTitleFail, info.enFail);
    }
    #endregion
}
