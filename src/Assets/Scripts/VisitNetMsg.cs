/*
 * Routes the visit-related network messages (goodwill and spite visits, presents, building
 * speed-ups and production boosts, plunder, kidnap and rescue results, city wall data and army
 * formation) to handler methods that update shared game state and the scene. Start registers each
 * main/sub command pair through Regist, which subscribes through the base class and stores the
 * handler in MesParser under a combined 64-bit key. HandleNetMsg rebuilds that key from each
 * incoming message and calls the matching handler. Most handlers decode netData.byteData with
 * Converter.Bytes2Struct, read C_SeekData from PlayerData.GlobalData, change it, store it back,
 * and then refresh town objects or windows or show a toast. Only OnLogin and OnLoginWallInfo
 * create the C_SeekData entry when it is missing; the other handlers cast it directly, so they
 * expect one of those login messages to have arrived first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class VisitNetMsg : GameMsgHandler
{
    /// <summary>
    /// Maps the combined main/sub key to its ReceiveMsg callback. The callback is stored as object,
    /// so HandleNetMsg casts it back to ReceiveMsg before invoking it.
    /// </summary>
    private XMap<long, object> MesParser = new XMap<long, object>();
    /// <summary>
    /// The signature every handler shares. Each handler gets the raw message and decodes byteData
    /// into its own struct type.
    /// </summary>
    private delegate void ReceiveMsg(CMD_Net_Mes data);

    /// <summary>
    /// 战斗类型
    /// </summary>
    public enum BattleType
    {
        /// <summary>
        /// 营救战
        /// </summary>
        Rescue,

        /// <summary>
        /// 抢劫战
        /// </summary>
        Plunder,
    }

    /// <summary>
    /// 初始化消息 注册消息回调
    /// </summary>
    private void Start()
    {
        // Each pair is registered once. The same sub ID under different main IDs still gives
        // distinct keys because the main ID fills the upper 32 bits. Two cases here rely on that:
        // SUB_G_SEEK_ARMY_INFO appears under both MAIN_G_ENTER_ENV and MAIN_G_SEEK, and
        // SUB_G_SEEK_PLUNDER_SUC appears under both MAIN_G_SEEK and MAIN_G_FIGHTING_EVENT.
        Regist(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_SEEK_DATA, OnLogin);
        Regist(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_SEEK_WALL_ADDITION_INFO, OnLoginWallInfo);
        Regist(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_SEEK_ARMY_INFO, OnLoginWallArrayInfo);
        // Most MAIN_G_SEEK results come as success/fail sub IDs, and each goes to its own handler.
        // The fail handlers only show a toast.
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_PLAYER_RETURN, InitVisitor);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_GOODWILL_SUC, KindVisitSuc);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_GOODWILL_FAIL, KindVisitFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_SPITE_SUC, SpiteVisitSuc);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_SPITE_FAIL, SpiteVisitFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_GIVE_PRESENT_FAIL, GivePresentFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_GET_PRESENT, GetPresent);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_SPEEDUP_PRODUCT_SUC, SpeedProductSuc);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_SPEEDUP_PRODUCT_FAIL, SpeedProductFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_GET_SPEEDUP, GetSpeedFromFriend);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_FRIEND_RECORD_UPDATE, UpdateVisitRecord);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_PLUNDER_FAIL, PlunderFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_PLUNDER_RETURN, PlunderSuc);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_PLUNDER_FLAG_RETURN, RemoveFlag);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_KIDNAP_FAIL, KidnapFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_KINNAP_RETURN, KidnapSuc);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_RESCUE_FAIL, RescueFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_RESCUE_RETURN, RescueSucOwer);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_RESCUE_SUC, RescueSucOther);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_KINNAP_DATA, KidnapOther);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_ENTER_TOWN_SUC, EnterTownSuc);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_ENTER_TOWN_FAIL, EnterTownFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_WALLADDITION_UPGRADE_FAIL, CityWallUpgradeFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_WALLADDITION_UPGRADE_RETURN, CityWallUpgradeSuc);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_APPLY_PRESENT_SUC, ApplyPresentSuc);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_APPLY_PRESENT_FAIL, ApplyPresentFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_ADD_PRODUCT_FAIL, IncreaseFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_ADD_PRODUCT_SUC, IncreaseSuc);
        // Under MAIN_G_SEEK this sub ID records a plunder result in the player's own seek data.
        // Under MAIN_G_FIGHTING_EVENT the same sub ID starts a battle through KidnapFight instead.
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_PLUNDER_SUC, PlunderSucOther);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_ARMY_FAIL, ArrayError);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_ARMY_INFO, ArrayInfo);
        // All three fighting-event handlers pass the raw message to BattleMultiplayer and then
        // load the battle.
        Regist(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_SEEK_PLUNDER_SUC, KidnapFight);
        Regist(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_SEEK_RESCUE_FIGHTING, RescueFight);
        Regist(CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_SEEK_PLUNDER_FIGHTING, PlunderFight);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_GIVE_PRESENT_SUC, GivePresentSuc);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_LOOK_FIGHTING_FAIL, SeekLoohFightError);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_PLUNDER_REQUEST_SUC, SeekPlunderRequestSuc);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_PLUNDER_REQUEST_FAIL, SeekPlunderRequestFail);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_SPITETIMES_ADD, SpriteTimesAdd);
        Regist(CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_UPDATE_STATISTIC, UPdateStatistic);
    }

    /// <summary>
    /// Has no per-frame work. This component acts only when HandleNetMsg is called.
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// 注册消息回调
    /// </summary>
    /// <param name="main">主ID</param>
    /// <param name="sub">子ID</param>
    /// <param name="parser">回调方法</param>
    private void Regist(CMD_GAME main, CMD_GAME sub, ReceiveMsg parser)
    {
        // Subscribes the pair with the base class and then records the callback that HandleNetMsg
        // looks up under the same key.
        RegisterNetEvent(main, sub);
        // The key is the main ID shifted into the upper 32 bits plus the sub ID. For example, main
        // 3 and sub 7 give 3 × 4294967296 + 7 = 12884901895. HandleNetMsg must build the key the
        // same way or lookups miss.
        MesParser.Add(((long)main << 32) + (int)sub, parser);
    }

    /// <summary>
    /// 网络消息
    /// 根据main::sub调用相应消息回调 
    /// </summary>
    /// <param name="netData">网络消息</param>
    public override void HandleNetMsg(CMD_Net_Mes netData)
    {
        // Rebuilds the registration key from the message header. If a pair was never registered,
        // ContainsKey fails and the message is ignored without error.
        long dwID = ((long)netData.dwMainID << 32) + netData.dwSubID;
        if (MesParser.ContainsKey(dwID))
        {
            ((ReceiveMsg)MesParser[dwID])(netData);
        }
    }

    #region 消息回调

    /// <summary>
    /// Handles the seek snapshot sent on entering the environment. Every listed field of
    /// CMD_G_SeekData is copied into the shared C_SeekData, overwriting the previous values.
    /// </summary>
    void OnLogin(CMD_Net_Mes netData)
    {
        CMD_G_SeekData tData = Converter.Bytes2Struct<CMD_G_SeekData>(netData.byteData);

        // The entry may already exist if OnLoginWallInfo ran first. Creating it only when it is
        // null keeps the aWallInfo that handler filled, since this method never assigns aWallInfo.
        if (null == PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData])
            PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = new C_SeekData();
        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];

        tSeekData.iGoodWillTimes = tData.iGoodWillTimes;
        tSeekData.iSpiteTimes = tData.iSpiteTimes;
        tSeekData.aPresent = tData.aPresent;
        tSeekData.aTeamSeek = tData.aTeamSeek;
        tSeekData.aSaintessInfo = tData.aSaintessInfo;
        tSeekData.aFarmerInfo = tData.aFarmerInfo;
        tSeekData.aPetInfo = tData.aPetInfo;
        tSeekData.aPetId = tData.aPetId;
        tSeekData.lFriend = tData.lFriend;
        tSeekData.lRandPlayer = tData.lRandPlayer;
        tSeekData.info = tData.info;
        tSeekData.iSaintessNum = tData.iSaintessNum;
        tSeekData.iAddSpiteTimes = tData.iAddSpiteTimes;
        tSeekData.VisitorTotalInfo = tData.VisitorTotalInfo;
        // Stores the object back under the SeekData slot. Every handler in this class follows this
        // pattern after changing C_SeekData.
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;

        // A positive iSaintessNum installs buff 75200 with leftTime 0 in the
        // BuffSlot.sStaintessBuffGroup slot. KidnapOther installs the same buff, and RescueSucOwer
        // sets this slot to null.
        if (tSeekData.iSaintessNum > 0)
        {
            CMD_G_BuffData myBuff = new CMD_G_BuffData();
            myBuff.iGroup = BuffSlot.sStaintessBuffGroup;
            myBuff.iID = 75200;
            myBuff.leftTime = 0;
            PlayerData.MyData[(int)PlayerData.MyDataType.Buff, myBuff.iGroup] = myBuff;
        }
        // Runs after the store, so VisitTown.CheckTownSeekData is called with the new snapshot
        // already in GlobalData.
        VisitTown.CheckTownSeekData();
    }

    /// <summary>
    /// Replaces the friend and random-player lists with the server's lists and redraws the Visit
    /// window if it is open. It can also apply a single resource total carried in the same message.
    /// </summary>
    void InitVisitor(CMD_Net_Mes netData)
    {
        CMD_G_SeekedPlayerReturn tData = Converter.Bytes2Struct<CMD_G_SeekedPlayerReturn>(netData.byteData);

        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        tSeekData.lFriend = tData.lFriend;
        tSeekData.lRandPlayer = tData.lRandPlayer;
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
        Visit tVisit = MasterWnd.GetInstance<Visit>();
        if (null != tVisit)
            tVisit.UpdateDisplay();

        // A resource update happens only when both iType and iNum are non-zero. An amount of 0 is
        // skipped even when the type code is valid.
        if (tData.iType != 0 && tData.iNum != 0)
        {
            CMD_G_MasterData tMaster = TownMain.GetMasterInfo();
            CMD_G_FightTeamBase tTeam = new CMD_G_FightTeamBase();
            CMD_G_FightTeamMember tTeamMember = new CMD_G_FightTeamMember();

            // Clan structures are fetched only when ClanData.MyData exists. Otherwise freshly
            // constructed default structures are used.
            if (null != ClanData.MyData)
            {
                tTeam = ClanData.MyData.GetData<CMD_G_FightTeamBase>((int)ClanData.Group.base_info);
                tTeamMember = ClanData.MyData.GetData<CMD_G_FightTeamMember>((int)ClanData.Group.member, tMaster.dwUserID);
            }

            // The type code picks which field receives iNum as a new total; the value is assigned,
            // not added. For example, iType 4 with iNum 1200 sets iFood to 1200. Codes not listed
            // change nothing. RemoveFlag and UpdateMasterInfo use the same code-to-field mapping.
            switch (tData.iType)
            {
                case 1:  //金币
                    tMaster.iGold = tData.iNum;
                    break;
                case 2:  //钻石
                    tMaster.iDiamond = tData.iNum;
                    break;
                case 3:  //农民
                    tMaster.iWorker = tData.iNum;
                    break;
                case 4:  //粮草
                    tMaster.iFood = tData.iNum;
                    break;
                case 5:  //体力
                    tMaster.iStamina = tData.iNum;
                    break;
                case 6:  //势力
                    tMaster.iPotential = tData.iNum;
                    break;
                case 11: //军团点
                    tMaster.iRankXp = tData.iNum;
                    break;
                case 43: //军团贡献
                    tTeamMember.iContribution = tData.iNum;
                    break;
                case 44: //军团资源
                    tTeam.iResource = tData.iNum;
                    break;
                case 45: //军团道具资源
                     tTeam.iItemCount = tData.iNum;
                    break;
            }

            // The modified master data is passed back through TownMain.SetMasterInfo with false as
            // the second argument, as every master update in this class does.
            TownMain.SetMasterInfo(tMaster, false);
        }
    }

    /// <summary>
    /// Records an accepted goodwill visit in four steps. It stores the remaining goodwill count and
    /// the presents now available to give, marks the visited friend, and switches the town to
    /// KindVisit mode.
    /// </summary>
    void KindVisitSuc(CMD_Net_Mes netData)
    {
        CMD_G_SeekGoodWillSuc tData = Converter.Bytes2Struct<CMD_G_SeekGoodWillSuc>(netData.byteData);

        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        tSeekData.iGoodWillTimes = tData.iTimes;
        tSeekData.aGivePresent = tData.aPresent;

        // Checks only the first five friend entries and sets iStatus 1 on the one whose dwUserID
        // matches. If none matches, no entry is marked, but the goodwill count and presents are
        // still updated.
        for (int i = 0; i < 5; ++i)
        {
            if (tSeekData.lFriend[i].dwUserID == tData.dwUserId)
            {
                tSeekData.lFriend[i].iStatus = 1;
                break;
            }
        }

        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
        
        // Both calls run after C_SeekData is stored: BtSeekItem.SeSeekedState first, then the town
        // type change.
        BtSeekItem.SeSeekedState();
        BuildingManager.SetTownType(BuildingManager.TownType.KindVisit);
    }

    void KindVisitFail(CMD_Net_Mes netData)
    {
        CMD_G_SeekFail tData = Converter.Bytes2Struct<CMD_G_SeekFail>(netData.byteData);

        // The server's failure code is cast to ENUM_SEEK_FAIL and used as a key into
        // GSTR.dictSeekFailTipsTxt. The other failure handlers use the same lookup, each with its
        // own enum and dictionary.
        Toast.Show(GSTR.dictSeekFailTipsTxt[(ENUM_SEEK_FAIL)tData.enFail], null, "DynamicPrefabs/UIToast/Toast");
    }

    void SpiteVisitSuc(CMD_Net_Mes netData)
    {
    }

    void SpiteVisitFail(CMD_Net_Mes netData)
    {
        CMD_G_SeekFail tData = Converter.Bytes2Struct<CMD_G_SeekFail>(netData.byteData);

        Toast.Show(GSTR.dictSeekFailTipsTxt[(ENUM_SEEK_FAIL)tData.enFail], null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Here the dictionary entry is a format string, and iLeftPresent is passed as its single
    /// argument to string.Format.
    /// </summary>
    void GivePresentFail(CMD_Net_Mes netData)
    {
        CMD_G_SeekGivePresentFail tData = Converter.Bytes2Struct<CMD_G_SeekGivePresentFail>(netData.byteData);

        Toast.Show(string.Format(GSTR.dictGivePresentFailTipsTxt[(ENUM_GIVE_PRESENT_FAIL)tData.enFail], tData.iLeftPresent), null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Confirms a gift was sent. It clears the given presents from aGivePresent, applies the
    /// resource totals from the message, and removes the selected items from the give-present
    /// window.
    /// </summary>
    void GivePresentSuc(CMD_Net_Mes netData)
    {
        CMD_G_SeekGivePresent tData = Converter.Bytes2Struct<CMD_G_SeekGivePresent>(netData.byteData);

        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        // For each of the three returned group IDs, it looks through the three aGivePresent slots
        // for a matching iGroupID. The matching slot is zeroed: group ID, the four res entries and
        // the two item entries.
        for (int i = 0; i < 3; ++i)
        {
            for (int j = 0; j < 3; ++j)
            {
                if (tData.aPresent[i] == tSeekData.aGivePresent[j].iGroupID)
                {
                    tSeekData.aGivePresent[j].iGroupID = 0;

                    for (int m = 0; m < 4; ++m)
                    {
                        tSeekData.aGivePresent[j].res[m].iID = 0;
                        tSeekData.aGivePresent[j].res[m].iNum = 0;
                    }
                    for (int k = 0; k < 2; ++k)
                    {
                        tSeekData.aGivePresent[j].item[k].iID = 0;
                        tSeekData.aGivePresent[j].item[k].iNum = 0;
                    }
                    // The search stops at the first matching slot. If two slots share a group ID,
                    // it takes two matching entries in tData.aPresent to clear both.
                    break;
                }
            }
        }
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
        // Applies the four type/count pairs from the message as totals.
        UpdateMasterInfo(tData.iResType, tData.iResCount);

        // The loop iterates gSelectPreentItemList and only removes items from mGivePreentItemList,
        // so the list being iterated is not changed. It is cleared only after the loop, which
        // avoids modifying a collection while enumerating it.
        foreach (GivePresentItem item in GivePresentWnd.gSelectPreentItemList)
        {
            GivePresentWnd.mGivePreentItemList.Remove(item);
            Destroy(item.gameObject);
        }
        GivePresentWnd.gSelectPreentItemList.Clear();
        // Re-sorts the items left in the window after the given ones are removed.
        GivePresentWnd.SortPresent();

        Toast.Show("赠送礼物成功！", null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Merges newly received presents into the ten-slot aPresent inbox. Each empty slot (iGroupID
    /// of 0 or less) takes the next incoming present with a positive group ID.
    /// </summary>
    void GetPresent(CMD_Net_Mes netData)
    {
        CMD_G_SeekGetPresent tData = Converter.Bytes2Struct<CMD_G_SeekGetPresent>(netData.byteData);

        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        // tIndex counts the presents already placed, and the inner search starts there. For
        // example, with incoming presents A, B and C all non-empty and slots 2, 5, 6 and 8 empty:
        // slot 2 gets A, slot 5 gets B, slot 6 gets C, and at slot 8 tIndex is 3, so the inner
        // loop does not run.
        int tIndex = 0;
        for (int i = 0; i < 10; ++i)
        {
            if (tSeekData.aPresent[i].iGroupID <= 0)
            {
                for (int j = tIndex; j < 3; ++j)
                {
                    if (tData.aPresent[j].iGroupID > 0)
                    {
                        tSeekData.aPresent[i] = tData.aPresent[j];
                        ++tIndex;
                        break;
                    }
                }
            }
        }
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;

        // Runs after the store, so VisitTown.CheckPresent is called with the updated inbox already
        // saved.
        VisitTown.CheckPresent();
    }

    void SpeedProductFail(CMD_Net_Mes netData)
    {
        CMD_G_BuildingSpeedUpFail tData = Converter.Bytes2Struct<CMD_G_BuildingSpeedUpFail>(netData.byteData);
        Toast.Show(GSTR.dictSpeedFailTipsTxt[(ENUM_BUILDINGSPEEDUP)tData.enFail], null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Confirms that this player sped up a building. If iBID is found in the player's building
    /// list, its upgrade time is set to iLastTime and it is flagged as sped up. The toast shows
    /// whether or not the building was found.
    /// </summary>
    void SpeedProductSuc(CMD_Net_Mes netData)
    {
        CMD_G_GetSpeedUp tData = Converter.Bytes2Struct<CMD_G_GetSpeedUp>(netData.byteData);

        object tValue;
        // TryGetValue leaves tValue null when iBID is missing. The as-cast then gives null, and
        // the building update is skipped.
        BuildingManager.m_UserBuildingDataList.TryGetValue(tData.iBID, out tValue);
        BuildingDataInfo tInfo = tValue as global::BuildingDataInfo;
        if (tInfo != null)
        {
            tInfo.SetUpgradeTime(tData.iLastTime);
            tInfo.SetBuildingSpeed(true);
        }

        Toast.Show("建筑加速成功！", null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Applies a speed-up that a friend performed on one of this player's buildings. Only the
    /// remaining upgrade time is set; unlike SpeedProductSuc, it sets no sped-up flag and shows no
    /// toast.
    /// </summary>
    void GetSpeedFromFriend(CMD_Net_Mes netData)
    {
        CMD_G_GetSpeedUp tData = Converter.Bytes2Struct<CMD_G_GetSpeedUp>(netData.byteData);

        object tValue;
        BuildingManager.m_UserBuildingDataList.TryGetValue(tData.iBID, out tValue);
        BuildingDataInfo tInfo = tValue as global::BuildingDataInfo;
        if (tInfo != null)
        {
            tInfo.SetUpgradeTime(tData.iLastTime);
        }
    }

    void IncreaseFail(CMD_Net_Mes netData)
    {
        CMD_G_BuildingAdditionFail tData = Converter.Bytes2Struct<CMD_G_BuildingAdditionFail>(netData.byteData);

        Toast.Show(GSTR.dictAdditionErrorTipsTxt[(ENUM_BUILDINGADDITION)tData.enFail], null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Marks the building with id iBuildID as having its production increased, if it is in the user
    /// building list. The toast shows whether or not it was found.
    /// </summary>
    void IncreaseSuc(CMD_Net_Mes netData)
    {
        CMD_G_BuildingAdditionReturn tData = Converter.Bytes2Struct<CMD_G_BuildingAdditionReturn>(netData.byteData);

        object tValue;
        BuildingManager.m_UserBuildingDataList.TryGetValue(tData.iBuildID, out tValue);
        BuildingDataInfo tInfo = tValue as global::BuildingDataInfo;
        if (tInfo != null)
        {
            tInfo.SetBuildingIncrease(true);
        }
        
        Toast.Show("建筑增产成功！", null, "DynamicPrefabs/UIToast/Toast");
    }
    /// <summary>
    /// Stores a visitor record in the first of the 30 info slots whose dwUserID is 0 or less. If
    /// all 30 slots are filled, the record is not stored.
    /// </summary>
    void UpdateVisitRecord(CMD_Net_Mes netData)
    {
        CMD_G_UpdateVisitorInfo tData = Converter.Bytes2Struct<CMD_G_UpdateVisitorInfo>(netData.byteData);
        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        for (int i = 0; i < 30; ++i)
        {
            if (0 >= tSeekData.info[i].dwUserID)
            {
                tSeekData.info[i] = tData;
                break;
            }
        }
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
    }

    void PlunderFail(CMD_Net_Mes netData)
    {
        CMD_G_SeekPlunderFail tData = Converter.Bytes2Struct<CMD_G_SeekPlunderFail>(netData.byteData);

        Toast.Show(GSTR.dictPlunderFailTipsTxt[(ENUM_PLUNDER)tData.iFail], null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Handles the result of this player's plunder while visiting another town. An iIsWin of 2
    /// counts as a win: the building is flagged as plundered, and the four resource totals in the
    /// message are applied.
    /// </summary>
    void PlunderSuc(CMD_Net_Mes netData)
    {
        CMD_G_SeekPlunderReturn tData = Converter.Bytes2Struct<CMD_G_SeekPlunderReturn>(netData.byteData);

        if (2 == tData.iIsWin)
        {
            object tValue;
            BuildingManager.m_UserBuildingDataList.TryGetValue(tData.iBuildId, out tValue);
            BuildingDataInfo tInfo = tValue as global::BuildingDataInfo;
            if (tInfo != null)
            {
                tInfo.SetBuildingPlunder(true);
            }

            UpdateMasterInfo(tData.iResType, tData.iResCount);
        }

        // Building id 1 is handled separately. It goes into m_PlunderList only on a win, and in
        // every outcome this player's result is written into the visited town's team list. Any
        // other building id is added to m_PlunderList whatever iIsWin holds.
        if (1 == tData.iBuildId)
        {
            if (2 == tData.iIsWin)
            {
                BuildingManager.m_PlunderList.Add(tData.iBuildId);
            }

            CMD_G_EnterTown_Others_Suc tOtherEnterTown = (CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc];
            // Scans the ten aTeam entries and skips those with iType 1, the type KidnapSuc uses.
            // An entry already holding this player's user ID gets its result updated. Otherwise
            // the first entry with an empty name is claimed with the team name, the result, iType
            // 2 and this player's user ID.
            for (int i = 0; i < 10; ++i)
            {
                if (1 == tOtherEnterTown.aTeam[i].iType)
                    continue;
                if (tOtherEnterTown.aTeam[i].dwUserID == TownMain.GetMasterInfo().dwUserID)
                {
                    tOtherEnterTown.aTeam[i].iFightResult = tData.iIsWin;
                    break;
                }
                else if (string.IsNullOrEmpty(tOtherEnterTown.aTeam[i].cTName))
                {
                    tOtherEnterTown.aTeam[i].cTName = tData.cTeamName;
                    tOtherEnterTown.aTeam[i].iFightResult = tData.iIsWin;
                    tOtherEnterTown.aTeam[i].iType = 2;
                    tOtherEnterTown.aTeam[i].dwUserID = TownMain.GetMasterInfo().dwUserID;
                    break;
                }
            }
            PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc] = tOtherEnterTown;
            // The flag calls run after the updated team list is stored in EnterOtherSuc:
            // RemoveTeamFlag first, then VisitTown.CheckFlag.
            TeamFlag.RemoveTeamFlag();
            VisitTown.CheckFlag();
        }
        else
        {
            BuildingManager.m_PlunderList.Add(tData.iBuildId);
        }
    }

    /// <summary>
    /// Records a plunder result in this player's own seek data, keyed by the dwUserID in the
    /// message. It uses the same claim-or-update scan of aTeamSeek as PlunderSuc.
    /// </summary>
    void PlunderSucOther(CMD_Net_Mes netData)
    {
        CMD_G_SeekPlunderReturn tData = Converter.Bytes2Struct<CMD_G_SeekPlunderReturn>(netData.byteData);

        if (1 == tData.iBuildId)
        {
            C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
            for (int i = 0; i < 10; ++i)
            {
                if (1 == tSeekData.aTeamSeek[i].iType)
                    continue;
                if (tSeekData.aTeamSeek[i].dwUserID == tData.dwUserID)
                {
                    tSeekData.aTeamSeek[i].iFightResult = tData.iIsWin;
                    break;
                }
                else if (string.IsNullOrEmpty(tSeekData.aTeamSeek[i].cTName))
                {
                    tSeekData.aTeamSeek[i].cTName = tData.cTeamName;
                    tSeekData.aTeamSeek[i].iFightResult = tData.iIsWin;
                    tSeekData.aTeamSeek[i].iType = 2;
                    tSeekData.aTeamSeek[i].dwUserID = tData.dwUserID;
                    break;
                }
            }
            PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
            TeamFlag.RemoveTeamFlag();
            VisitTown.CheckFlag();
        }

        // Resource totals are applied whenever iIsWin is 2, whichever building was plundered.
        if (2 == tData.iIsWin)
        {
            UpdateMasterInfo(tData.iResType, tData.iResCount);
        }
    }

    /// <summary>
    /// Applies up to four resource totals from the message using the same code mapping as
    /// UpdateMasterInfo. It then removes the team flag and resets the named entries in aTeamSeek.
    /// </summary>
    void RemoveFlag(CMD_Net_Mes netData)
    {
        CMD_G_SeekPlunderFlagReturn tData = Converter.Bytes2Struct<CMD_G_SeekPlunderFlagReturn>(netData.byteData);

        CMD_G_MasterData tMaster = TownMain.GetMasterInfo();
        CMD_G_FightTeamBase tTeam = new CMD_G_FightTeamBase();
        CMD_G_FightTeamMember tTeamMember = new CMD_G_FightTeamMember();

        if (null != ClanData.MyData)
        {
            tTeam = ClanData.MyData.GetData<CMD_G_FightTeamBase>((int)ClanData.Group.base_info);
            tTeamMember = ClanData.MyData.GetData<CMD_G_FightTeamMember>((int)ClanData.Group.member, tMaster.dwUserID);
        }

        // Exactly four type/count pairs are read. A type code that is not listed, such as 0,
        // leaves everything unchanged.
        for (int i = 0; i < 4; ++i)
        {
            switch (tData.iResType[i])
            {
                case 1:  //金币
                    tMaster.iGold = tData.iResCount[i];
                    break;
                case 2:  //钻石
                    tMaster.iDiamond = tData.iResCount[i];
                    break;
                case 3:  //农民
                    tMaster.iWorker = tData.iResCount[i];
                    break;
                case 4:  //粮草
                    tMaster.iFood = tData.iResCount[i];
                    break;
                case 5:  //体力
                    tMaster.iStamina = tData.iResCount[i];
                    break;
                case 6:  //势力
                    tMaster.iPotential = tData.iResCount[i];
                    break;
                case 11: //军团点
                    tMaster.iRankXp = tData.iResCount[i];
                    break;
                case 43: //军团贡献
                    tTeamMember.iContribution = tData.iResCount[i];
                    break;
                case 44: //军团资源
                    tTeam.iResource = tData.iResCount[i];
                    break;
                case 45: //军团道具资源
                    tTeam.iItemCount = tData.iResCount[i];
                    break;
            }
        }

        TownMain.SetMasterInfo(tMaster, false);
        TeamFlag.RemoveTeamFlag();

        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        // Entries with an empty name are skipped. Named entries get their name, result and type
        // reset, while dwUserID keeps its old value.
        for (int i = 0; i < 10; ++i)
        {
            if (string.IsNullOrEmpty(tSeekData.aTeamSeek[i].cTName))
                continue;

            tSeekData.aTeamSeek[i].cTName = string.Empty;
            tSeekData.aTeamSeek[i].iFightResult = 0;
            tSeekData.aTeamSeek[i].iType = 0;
        }
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
    }

    void KidnapFail(CMD_Net_Mes netData)
    {
        CMD_G_KidnapFail tData = Converter.Bytes2Struct<CMD_G_KidnapFail>(netData.byteData);

        Toast.Show(GSTR.dictKidnapFailTipsTxt[(ENUM_KIDNAP)tData.iFail], null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Handles this player's kidnap attempt in another town. An iIsWin of 2 is a success, and iType
    /// picks the target: 1 updates aSaintessInfo, 2 updates aFarmerInfo and 3 updates aPetInfo.
    /// </summary>
    void KidnapSuc(CMD_Net_Mes netData)
    {
        CMD_G_KidnapReturn tData = Converter.Bytes2Struct<CMD_G_KidnapReturn>(netData.byteData);

        if (2 == tData.iIsWin)
        {
            C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
            CMD_G_EnterTown_Others_Suc tOtherEnterTown = (CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc];
            // Looks for the first of ten slots in the chosen list whose owerUserId is not
            // positive. That slot gets dwDstUserID and Num 1, and the loop breaks. If all ten are
            // taken, nothing is recorded and that branch's scene changes and toast are skipped.
            for (int i = 0; i < 10; ++i)
            {
                if (1 == tData.iType)
                {
                    if (tSeekData.aSaintessInfo[i].owerUserId > 0)
                        continue;
                    // Increments the saintess count stored for the visited town in EnterOtherSuc.
                    ++tOtherEnterTown.iSaintessNum;
                    tSeekData.aSaintessInfo[i].owerUserId = tData.dwDstUserID;
                    tSeekData.aSaintessInfo[i].Num = 1;
                    GameObject saintess = GameObject.Find("City/TownItem/Saintess");
                    Destroy(saintess);
                    Toast.Show("成功的绑架了[0F6F04]圣女[-]！", null, "DynamicPrefabs/UIToast/Toast");
                    break;
                }
                else if (2 == tData.iType)
                {
                    if (tSeekData.aFarmerInfo[i].owerUserId > 0)
                        continue;
                    tSeekData.aFarmerInfo[i].owerUserId = tData.dwDstUserID;
                    tSeekData.aFarmerInfo[i].Num = 1;

                    // Runs only when a farmer object is remembered in Worker.mCurrKidnapFarmer. It
                    // subtracts one from the master's iWorker, removes the object's Worker from
                    // WorkerMain.m_createdWorker and destroys the object.
                    if (null != Worker.mCurrKidnapFarmer)
                    {
                        CMD_G_MasterData tMaster = TownMain.GetMasterInfo();
                        tMaster.iWorker -= 1;
                        Worker tWork = Worker.mCurrKidnapFarmer.GetComponent<Worker>();
                        if (null != tWork)
                            WorkerMain.m_createdWorker.Remove(tWork);
                        TownMain.SetMasterInfo(tMaster, false);

                        Destroy(Worker.mCurrKidnapFarmer);
                       
                    }
                    Toast.Show("成功的绑架了[0F6F04]农民[-]！", null, "DynamicPrefabs/UIToast/Toast");
                    break;
                }
                else if (3 == tData.iType)
                {
                    if (tSeekData.aPetInfo[i].owerUserId > 0)
                        continue;
                    tSeekData.aPetInfo[i].owerUserId = tData.dwDstUserID;
                    tSeekData.aPetInfo[i].Num = 1;
                    tSeekData.aPetInfo[i].iPetId = tData.iPetId;

                    // Hides the pet object referenced by PetRoleSlot.mObjCurPet.
                    PetRoleSlot.mObjCurPet.SetActive(false);
                    
                    // foreach gives no index, so idx counts along to find the position of the
                    // first matching pet ID in aPetId. That position is then set to 0.
                    int idx = 0;
                    foreach (int pet in tOtherEnterTown.aPetId)
                    {
                        if (tData.iPetId == pet)
                        {
                            tOtherEnterTown.aPetId[idx] = 0;
                            break;
                        }
                        ++idx;
                    }

                    G_PetAddition tAddi = new G_PetAddition();
                    // The toast is shown only when ScriptInfo.GetPetAddition returns a positive
                    // value. The pet name is converted from its byte array before formatting.
                    if (ScriptInfo.GetPetAddition(tData.iPetId, ref tAddi) > 0)
                        Toast.Show(UILabelEx.Format("成功绑架宠物：{0}", ChatInput.BytesToString(tAddi.cName)), null, "DynamicPrefabs/UIToast/Toast");
                    break;
                }
            }

            // A saintess kidnap also claims the first unnamed aTeam entry with iFightResult 2 and
            // iType 1, and adds a saintess flag with the team name. PlunderSuc skips entries of
            // type 1.
            if (1 == tData.iType)
            {
                for (int i = 0; i < 10; ++i)
                {
                    if (string.IsNullOrEmpty(tOtherEnterTown.aTeam[i].cTName))
                    {
                        TeamFlag.AddSaintessFlag(tData.cTeamName);
                        tOtherEnterTown.aTeam[i].cTName = tData.cTeamName;
                        tOtherEnterTown.aTeam[i].iFightResult = 2;
                        tOtherEnterTown.aTeam[i].iType = 1;
                        break;
                    }
                }
            }
            // Both structures are written back only in the success branch; failures just show a
            // toast.
            PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
            PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc] = tOtherEnterTown;
        }
        else if (3 == tData.iType)
            Toast.Show("这个宠物跑得太快了，追不上啊！", null, "DynamicPrefabs/UIToast/Toast");
        else
            Toast.Show("这个人跑得太快了，追不上啊！", null, "DynamicPrefabs/UIToast/Toast");

        // Cleared on every outcome, so a later kidnap result never acts on a farmer object left
        // over from this attempt.
        Worker.mCurrKidnapFarmer = null;
    }

    /// <summary>
    /// Handles a notice that something of this player's was kidnapped. The seek data and master
    /// data are always updated. Scene objects change only while the player is viewing their own
    /// town (TownType.Own).
    /// </summary>
    void KidnapOther(CMD_Net_Mes netData)
    {
        CMD_G_KidnapData tData = Converter.Bytes2Struct<CMD_G_KidnapData>(netData.byteData);

        CMD_G_BuffData buffData = new CMD_G_BuffData();

        // For a farmer (iType 2), iWorker drops by one whatever town is being viewed.
        if (2 == tData.iType)
        {
            CMD_G_MasterData tMaster = TownMain.GetMasterInfo();
            tMaster.iWorker -= 1;
            TownMain.SetMasterInfo(tMaster, false);
        }

        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];

        // For a saintess (iType 1), iSaintessNum is incremented and buff 75200 is installed in the
        // BuffSlot.sStaintessBuffGroup slot, matching what OnLogin does when the count is
        // positive.
        if (1 == tData.iType)
        {
            ++tSeekData.iSaintessNum;
            buffData.iGroup = BuffSlot.sStaintessBuffGroup;
            buffData.iID = 75200;
            buffData.leftTime = 0;
            PlayerData.MyData[(int)PlayerData.MyDataType.Buff, buffData.iGroup] = buffData;
        }
        if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
        {
            if (1 == tData.iType)
            {
                GameObject saintess = GameObject.Find("City/TownItem/Saintess");
                Destroy(saintess);

                // This runs only inside the iType 1 branch, so buffData is always the filled-in
                // buff at this point.
                MasterWnd.UpdateDisplay<BuffList>(buffData);

                ToastSingle.Show("圣女被绑架,获得[00FF00]月黑风高[-]效果", false);

                MainUI.UpdateLayout(null);

                // Claims the first unnamed aTeamSeek entry as type 1 with result 2. RescueSucOwer
                // clears the first type 1 entry when the saintess is rescued.
                for (int i = 0; i < 10; ++i)
                {
                    if (string.IsNullOrEmpty(tSeekData.aTeamSeek[i].cTName))
                    {
                        TeamFlag.AddSaintessFlag(tData.cTeamName);
                        tSeekData.aTeamSeek[i].iFightResult = 2;
                        tSeekData.aTeamSeek[i].cTName = tData.cTeamName;
                        tSeekData.aTeamSeek[i].iType = 1;
                        break;
                    }
                }
            }
            else if (2 == tData.iType)
            {
                // The worker object is looked up by its scene path. If it is missing, nothing is
                // removed or destroyed.
                GameObject tObj = GameObject.Find("City/CityEvent/Worker");
                if (null != tObj)
                {
                    Worker tWork = tObj.GetComponent<Worker>();
                    if (null != tWork)
                        WorkerMain.m_createdWorker.Remove(tWork);
                    Destroy(tObj);
                }
            }
            else if (3 == tData.iType)
            {
                // Hides the first pet slot showing iPetId, then zeros the first matching entry in
                // aPetId. idx tracks that entry's position because foreach gives no index.
                foreach (UISprite item in PetRole.mInstance.mOwnerPetSprite)
                {
                    PetRoleSlot mSlot = item.gameObject.GetComponent<PetRoleSlot>();
                    if (mSlot.GetPetId() == tData.iPetId)
                    {
                        mSlot.gameObject.SetActive(false);
                        break;
                    }
                }

                int idx = 0;
                foreach (int pet in tSeekData.aPetId)
                {
                    if (pet == tData.iPetId)
                    {
                        tSeekData.aPetId[idx] = 0;
                        break;
                    }
                    ++idx;
                }
            }
        }
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
    }

    void RescueFail(CMD_Net_Mes netData)
    {
        CMD_G_RescueFail tData = Converter.Bytes2Struct<CMD_G_RescueFail>(netData.byteData);

        Toast.Show(GSTR.dictRescueFailTipsTxt[(ENUM_RESCUE)tData.iFail], null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Handles the result of this player's own rescue attempt; an iIsSuc of 2 is a success. A
    /// rescued farmer becomes a new permanent worker, a saintess is respawned and her buff and
    /// flags are cleared, and a pet is shown again or spawned.
    /// </summary>
    void RescueSucOwer(CMD_Net_Mes netData)
    {
        CMD_G_RescueReturn tData = Converter.Bytes2Struct<CMD_G_RescueReturn>(netData.byteData);
        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        CMD_G_MasterData tMaster = TownMain.GetMasterInfo();
        if (2 == tData.iIsSuc)
        {
            if (tData.iFarmarNum > 0)
            {
                int tBoxID = CityMap.RandEmptyBoxID();
                // RandEmptyBoxID returns -1 when there is no free box. The method then logs and
                // returns before any later step, so nothing afterwards is applied and C_SeekData
                // is not stored.
                if (-1 == tBoxID)
                {
                    Debug.LogError("err");
                    return;
                }
                Worker.CreateWorker(E_WorkerType.ePermanent, tBoxID, null);
                tMaster.iWorker += 1;
            }
            if (tData.iWomanNum > 0)
            {
                NPCRole.Born("Saintess");
                tSeekData.iSaintessNum = 0;

                PlayerData.MyData[(int)PlayerData.MyDataType.Buff, BuffSlot.sStaintessBuffGroup] = null;
                MainUI.UpdateLayout(null);

                // Clears only the first aTeamSeek entry of type 1, which is the one KidnapOther
                // claims for a saintess.
                for (int i = 0; i < 10; ++i)
                {
                    if (tSeekData.aTeamSeek[i].iType == 1)
                    {
                        tSeekData.aTeamSeek[i].iFightResult = 0;
                        tSeekData.aTeamSeek[i].cTName = string.Empty;
                        tSeekData.aTeamSeek[i].iType = 0;
                        break;
                    }
                }

                if (null != TeamFlag.mObjSaintessFlag)
                {
                    Destroy(TeamFlag.mObjSaintessFlag);
                    TeamFlag.mObjSaintessFlag = null;
                }
            }
            if (tData.iPetId > 0)
            {
                bool bFlag = true;
                // bFlag stays true when no existing slot shows the pet. In that case BornSinglePet
                // creates one.
                foreach (UISprite item in PetRole.mInstance.mOwnerPetSprite)
                {
                    PetRoleSlot mSlot = item.gameObject.GetComponent<PetRoleSlot>();
                    if (mSlot.GetPetId() == tData.iPetId)
                    {
                        mSlot.gameObject.SetActive(true);
                        bFlag = false;
                        break;
                    }
                }
                if (bFlag)
                    PetRole.mInstance.BornSinglePet(tData.iPetId);

                int idx = 0;
                // Puts the rescued pet ID into the first zero entry of aPetId. If there is no zero
                // entry, the ID is not recorded.
                foreach (int pet in tSeekData.aPetId)
                {
                    if (pet == 0)
                    {
                        tSeekData.aPetId[idx] = tData.iPetId;
                        break;
                    }
                    ++idx;
                }

                G_PetAddition tAddi = new G_PetAddition();
                if (ScriptInfo.GetPetAddition(tData.iPetId, ref tAddi) > 0)
                    Toast.Show(UILabelEx.Format("成功营救宠物：{0}", ChatInput.BytesToString(tAddi.cName)), null, "DynamicPrefabs/UIToast/Toast");
            }

            // Gold and the free farmer count are taken as totals from the server. The iWorker
            // assignment here replaces any local change made earlier in this method.
            tMaster.iGold = tData.iGold;
            tMaster.iWorker = tData.iFreeFarmer;
            TownMain.SetMasterInfo(tMaster, false);
            // There is no break, so every one of the 30 visitor records for dwDstUserID gets
            // bIsKidnap reset to 0.
            for (int i = 0; i < 30; ++i)
            {
                if (tSeekData.info[i].dwUserID == tData.dwDstUserID)
                {
                    tSeekData.info[i].bIsKidnap = 0;
                }
            }
            PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
        }
        else
            Toast.Show("营救失败！", null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Handles a notice that someone rescued what this player had kidnapped from dwDstUserID. Every
    /// saintess and farmer entry owned by that user is released across all ten slots. The pet
    /// entry, the NPC and gold change only in the player's own town.
    /// </summary>
    void RescueSucOther(CMD_Net_Mes netData)
    {
        CMD_G_RescueSuc tData = Converter.Bytes2Struct<CMD_G_RescueSuc>(netData.byteData);
        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];

        for (int i = 0; i < 10; ++i)
        {
            if (tSeekData.aSaintessInfo[i].owerUserId == tData.dwDstUserID)
            {
                tSeekData.aSaintessInfo[i].Num = 0;
                tSeekData.aSaintessInfo[i].owerUserId = 0;
            }
            if (tSeekData.aFarmerInfo[i].owerUserId == tData.dwDstUserID)
            {
                tSeekData.aFarmerInfo[i].Num = 0;
                tSeekData.aFarmerInfo[i].owerUserId = 0;
            }
        }

        if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
        {
            // A pet slot must match both the pet ID and the owner ID, so the same pet ID taken
            // from another user is left alone.
            foreach (UISprite item in KidnapPetRole.mInstance.mKidnapPetSprite)
            {
                PetRoleSlot mSlot = item.gameObject.GetComponent<PetRoleSlot>();
                if (mSlot.GetPetId() == tData.iPetId && mSlot.GetOwerId() == tData.dwDstUserID)
                {
                    mSlot.gameObject.SetActive(false);
                    break;
                }
            }

            int idx = 0;
            foreach (KidnapInfo item in tSeekData.aPetInfo)
            {
                if (item.iPetId == tData.iPetId && item.owerUserId == tData.dwDstUserID)
                {
                    tSeekData.aPetInfo[idx].iPetId = 0;
                    tSeekData.aPetInfo[idx].owerUserId = 0;
                    tSeekData.aPetInfo[idx].Num = 0;
                    break;
                }
                ++idx;
            }

            // Removes the kidnap NPC for that user and sets gold to the total the server sent.
            NPCRole.RemoveKidnapNpc(tData.dwDstUserID);
            CMD_G_MasterData tMaster = TownMain.GetMasterInfo();
            tMaster.iGold = tData.iGold;
            TownMain.SetMasterInfo(tMaster, false);
        }

        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
    }

    /// <summary>
    /// Claims all presents at once. All ten inbox slots are zeroed, the present window's item
    /// objects are destroyed, and the resource totals are applied.
    /// </summary>
    void ApplyPresentSuc(CMD_Net_Mes netData)
    {
        CMD_G_GetPresentSuc tData = Converter.Bytes2Struct<CMD_G_GetPresentSuc>(netData.byteData);

        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        for (int i = 0; i < 10; ++i)
        {
            tSeekData.aPresent[i].iGroupID = 0;

            for(int j = 0; j < 4; ++j)
            {
                tSeekData.aPresent[i].res[j].iID = 0;
                tSeekData.aPresent[i].res[j].iNum = 0;
            }

            for (int j = 0; j < 2; ++j)
            {
                tSeekData.aPresent[i].item[j].iID = 0;
                tSeekData.aPresent[i].item[j].iNum = 0;
            }
        }
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;

        PresentWnd tPresent = MasterWnd.GetInstance<PresentWnd>();
        // A UnityEngine.Object converts to false when it is null or destroyed, so the children are
        // cleared only if the window still exists.
        if(tPresent)
        {            
            GlobalMethod.DestroyChildren(tPresent.mObjRoot.transform);
        }

        UpdateMasterInfo(tData.iResType, tData.iResNum);
        Toast.Show("领取礼物成功！", null, "DynamicPrefabs/UIToast/Toast");
    }

    void ApplyPresentFail(CMD_Net_Mes netData)
    {
        Toast.Show("领取礼物失败！", null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Hands the raw message to BattleMultiplayer.SetSeekPVP before LoadBattle, so the battle setup
    /// is in place before the scene loads. RescueFight and PlunderFight do the same.
    /// </summary>
    void KidnapFight(CMD_Net_Mes netData)
    {
        BattleMultiplayer.SetSeekPVP(netData);
        DuplicateMessage.LoadBattle();
    }

    void RescueFight(CMD_Net_Mes netData)
    {
        BattleMultiplayer.SetSeekPVP(netData);
        DuplicateMessage.LoadBattle();
    }

    void PlunderFight(CMD_Net_Mes netData)
    {
        BattleMultiplayer.SetSeekPVP(netData);
        DuplicateMessage.LoadBattle();
    }

    void SeekLoohFightError(CMD_Net_Mes netData)
    {
        CMD_G_SeekLookFightingFail tData = Converter.Bytes2Struct<CMD_G_SeekLookFightingFail>(netData.byteData);

        Toast.Show(GSTR.dictLookFightErrorTipsTxt[(ENUM_SEEK_FIGHTING)tData.iFail], null, "DynamicPrefabs/UIToast/Toast");
    }

    void CityWallUpgradeFail(CMD_Net_Mes netData)
    {
        // Wall upgrade failures arrive in the CMD_G_SeekArmyFail layout, and the code is read as
        // ENUM_WALLADDITION.
        CMD_G_SeekArmyFail tData = Converter.Bytes2Struct<CMD_G_SeekArmyFail>(netData.byteData);

        Toast.Show(GSTR.dictWallUpgradeFailTipsTxt[(ENUM_WALLADDITION)tData.iFail], null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Sets the new grade on every aWallInfo entry whose iID matches. If the WallAttri window is
    /// open, it updates it and redraws its current view, then applies the resource totals.
    /// </summary>
    void CityWallUpgradeSuc(CMD_Net_Mes netData)
    {
        CMD_G_SeekWallAdditionUpGradeReturn tData = Converter.Bytes2Struct<CMD_G_SeekWallAdditionUpGradeReturn>(netData.byteData);

        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        for (int i = 0; i < 2; ++i)
        {
            if (tData.iID == tSeekData.aWallInfo[i].iID)
            {
                tSeekData.aWallInfo[i].iGrade = tData.iGrade;
            }
        }

        WallAttri tWall = MasterWnd.GetInstance<WallAttri>();
        if (null != tWall)
        {
            tWall.SetSkillIdGrade(tData.iID, tData.iGrade);
            tWall.ChangeDisplay(WallAttri.mCurType);
        }

        UpdateMasterInfo(tData.iResType, tData.iResCount);
    }

    /// <summary>
    /// Builds a fresh map of the five army positions under keys 1 to 5, for example iPos[0] under
    /// key 1. The map replaces the SeekArray entry in PlayerData.MyData; OnLoginWallArrayInfo does
    /// the same at login.
    /// </summary>
    void ArrayInfo(CMD_Net_Mes netData)
    {
        CMD_G_SeekArmyInfo tData = Converter.Bytes2Struct<CMD_G_SeekArmyInfo>(netData.byteData);

        XMap<long, System.ValueType> tSeekArrayInfoMap = new XMap<long, System.ValueType>();

        for (int i = 0; i < 5; i++)
        {
            tSeekArrayInfoMap.Add(i + 1, tData.iPos[i]);
        }

        PlayerData.MyData[(int)PlayerData.MyDataType.SeekArray] = tSeekArrayInfoMap;
    }

    void ArrayError(CMD_Net_Mes netData)
    {
        CMD_G_SeekArmyFail tData = Converter.Bytes2Struct<CMD_G_SeekArmyFail>(netData.byteData);
        Toast.Show(GSTR.dictArrayErrorTipsTxt[(ENUM_WALLARMY)tData.iFail], null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Fills aWallInfo with exactly two entries. The first come from the server's list, up to two
    /// of them. Any remaining slots take skill IDs from WallSpace that are not already present,
    /// each with grade 0.
    /// </summary>
    void OnLoginWallInfo(CMD_Net_Mes netData)
    {
        // The buffer holds 128 IDs, and GetSkillList returns how many it filled. Only that many
        // entries are read.
        int[] arr = new int[128];
        int iLength = WallSpace.GetSkillList(ref arr);

        WallAddition[] tWallArray = Converter.Bytes2Structs<WallAddition>(netData.byteData);

        if (null == PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData])
            PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = new C_SeekData();
        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        // A fresh two-entry array replaces any earlier wall data.
        tSeekData.aWallInfo = new WallAddition[2];

        int idx = 0;
        foreach (WallAddition item in tWallArray)
        {
            if (idx >= 2)
                break;
            tSeekData.aWallInfo[idx++] = item;
        }

        // For example, if the server sends one entry with iID 10 and the skill list is 10, 20, 30:
        // slot 0 takes the server's entry, 10 is found and skipped, 20 goes into slot 1 with grade
        // 0, and the loop stops because idx is 2.
        for (int n = 0; n < iLength; ++n)
        {
            if (idx >= 2)
                break;

            bool bFind = false;
            for(int m = 0; m < 2; ++m)
            {
                if(arr[n] == tSeekData.aWallInfo[m].iID)
                {
                    bFind = true;
                    break;
                }
            }

            if (bFind)
                continue;

            tSeekData.aWallInfo[idx].iID = arr[n];
            tSeekData.aWallInfo[idx].iGrade = 0;
            ++idx;
        }

        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
    }

    void OnLoginWallArrayInfo(CMD_Net_Mes netData)
    {
        CMD_G_SeekArmyInfo tData = Converter.Bytes2Struct<CMD_G_SeekArmyInfo>(netData.byteData);

        XMap<long, System.ValueType> tSeekArrayInfoMap = new XMap<long, System.ValueType>();

        for (int i = 0; i < 5; i++)
        {
            tSeekArrayInfoMap.Add(i + 1, tData.iPos[i]);
        }

        PlayerData.MyData[(int)PlayerData.MyDataType.SeekArray] = tSeekArrayInfoMap;
        
    }

    /// <summary>
    /// Handles a successful entry into another player's town. It switches to view mode, rebuilds
    /// the other-town building list from the message, clears the plunder marks, stores the message
    /// and loads the Town scene.
    /// </summary>
    void EnterTownSuc(CMD_Net_Mes netData)
    {
        CMD_G_EnterTown_Others_Suc tSuc = Converter.Bytes2Struct<CMD_G_EnterTown_Others_Suc>(netData.byteData);

        // Only Own becomes OnlyLook. A KindVisit or SpiteVisit mode set by an earlier handler is
        // kept.
        if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
            BuildingManager.SetTownType(BuildingManager.TownType.OnlyLook);

        // InitAllBuilding runs before the three Set calls, which then fill the base, upgrading and
        // producing building data in that order.
        BuildingManager.InitAllBuilding(BuildingManager.m_OtherBuildingDataList);
        BuildingManager.SetBuildingData(BuildingManager.m_OtherBuildingDataList, tSuc.building);
        BuildingManager.SetUpgradeBuildingData(BuildingManager.m_OtherBuildingDataList, tSuc.updateBuilding);
        BuildingManager.SetProductingBuildingData(BuildingManager.m_OtherBuildingDataList, tSuc.productBuildingBuf);
        
        
        // Clearing the list keeps plunder marks from a previous town from carrying into this one.
        // PlunderSuc adds to it afterwards.
        BuildingManager.m_PlunderList.Clear();
        // PlunderSuc and KidnapSuc later read and update this stored message.
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc] = tSuc;

        // The scene loads last, after all building and town data are in place.
        Loading.LoadLevel("Town");
    }

    void EnterTownFail(CMD_Net_Mes netData)
    {
        Debug.LogError("enter town fail");
    }

    /// <summary>
    /// Applies exactly four type/count pairs as totals, so both arrays need at least four entries.
    /// For example, types 1, 4, 0, 0 with counts 900, 300, 0, 0 set iGold to 900 and iFood to 300
    /// and ignore the zero codes.
    /// </summary>
    void UpdateMasterInfo(int[] aType, int[] aCount)
    {
        CMD_G_MasterData tMaster = TownMain.GetMasterInfo();

        CMD_G_FightTeamBase tTeam = new CMD_G_FightTeamBase();
        CMD_G_FightTeamMember tTeamMember = new CMD_G_FightTeamMember();

        if (null != ClanData.MyData)
        {
            tTeam = ClanData.MyData.GetData<CMD_G_FightTeamBase>((int)ClanData.Group.base_info);
            tTeamMember = ClanData.MyData.GetData<CMD_G_FightTeamMember>((int)ClanData.Group.member, tMaster.dwUserID);
        }

        for (int i = 0; i < 4; ++i)
        {
            switch (aType[i])
            {
                case 1:  //金币
                    tMaster.iGold = aCount[i];
                    break;
                case 2:  //钻石
                    tMaster.iDiamond = aCount[i];
                    break;
                case 3:  //农民
                    tMaster.iWorker = aCount[i];
                    break;
                case 4:  //粮草
                    tMaster.iFood = aCount[i];
                    break;
                case 5:  //体力
                    tMaster.iStamina = aCount[i];
                    break;
                case 6:  //势力
                    tMaster.iPotential = aCount[i];
                    break;
                case 11: //军团点
                    tMaster.iRankXp = aCount[i];
                    break;
                case 43: //军团贡献
                    tTeamMember.iContribution = aCount[i];
                    break;
                case 44: //军团资源
                    tTeam.iResource = aCount[i];
                    break;
                case 45: //军团道具资源
                    tTeam.iItemCount = aCount[i];
                    break;
            }
        }

        TownMain.SetMasterInfo(tMaster, false);
    }

    /// <summary>
    /// Handles an accepted spite visit request. It stores the remaining spite count, marks the
    /// matching player among the first five random players with iStatus 1, and switches to
    /// SpiteVisit mode.
    /// </summary>
    void SeekPlunderRequestSuc(CMD_Net_Mes netData)
    {
        CMD_G_SeekSpiteSuc tData = Converter.Bytes2Struct<CMD_G_SeekSpiteSuc>(netData.byteData);

        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        tSeekData.iSpiteTimes = tData.iTimes;
        for(int i = 0; i < 5; ++i)
        {
            if (tSeekData.lRandPlayer[i].dwUserID == tData.dwUserId)
            {
                tSeekData.lRandPlayer[i].iStatus = 1;
                break;
            }
        }
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;

        BtSeekItem.SeSeekedState();
        BuildingManager.SetTownType(BuildingManager.TownType.SpiteVisit);

        // Building skins are refreshed after the town type changes, and then every other-town
        // building gets UpdateBuilding.
        BuildingDataInfo.UpdateAllBuildingSkin(BuildingManager.m_OtherBuildingDataList);
        foreach (BuildingDataInfo VARIABLE in BuildingManager.m_OtherBuildingDataList.Values)
        {
            VARIABLE.UpdateBuilding();
        }
    }

    void SeekPlunderRequestFail(CMD_Net_Mes netData)
    {
        CMD_G_PlunderRequestFial tData = Converter.Bytes2Struct<CMD_G_PlunderRequestFial>(netData.byteData);
        
        Toast.Show(GSTR.dictPlunderRequesFailTxt[(ENUM_PlunderRequestFail)tData.enFail], null, "DynamicPrefabs/UIToast/Toast");
    }

    /// <summary>
    /// Replaces the stored iAddSpiteTimes with the server's value; nothing is added.
    /// </summary>
    void SpriteTimesAdd(CMD_Net_Mes netData)
    {
        CMD_G_AddSpiteTimes tData = Converter.Bytes2Struct<CMD_G_AddSpiteTimes>(netData.byteData);
        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        tSeekData.iAddSpiteTimes = tData.iAddTimes;
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
    }

    /// <summary>
    /// Replaces the stored visitor statistics with the server's copy.
    /// </summary>
    void UPdateStatistic(CMD_Net_Mes netData)
    {
        CMD_G_VisitorTotalInfo tData = Converter.Bytes2Struct<CMD_G_VisitorTotalInfo>(netData.byteData);
        C_SeekData tSeekData = (C_SeekData)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData];
        tSeekData.VisitorTotalInfo = tData;
        PlayerData.GlobalData[(int)PlayerData.GlobalDataType.SeekData] = tSeekData;
    }

    /// <summary>
    /// 设置战斗界面头部显示
    /// </summary>
    /// <param name="sName"></param>
    /// <param name="iGrade"></param>
    /// <param name="iOccupation"></param>
    /// <param name="bChangPos"></param>
    public static void SetBattleHeadInfo(string sName, int iGrade, int iOccupation, bool bChangPos = false)
    {
        // rate[0] is the head slot for the player's own master data and rate[1] is the slot for
        // the opponent. With bChangPos true the IDs swap, so the player's data goes to 101 and the
        // opponent's to 100.
        int[] rate = { 100, 101 };//默认自己为左边
        if (bChangPos)
            rate = new int[] { 101, 100 }; //自己在右边

        CMD_G_MasterData mydata = TownMain.GetMasterInfo();
        BattleMain.SetHeadInfo(rate[0], mydata.cNickName, mydata.iGrade, mydata.iOccupation);
        BattleMain.SetHeadInfo(rate[1], sName, iGrade, iOccupation);
    }

    #endregion
}
