/*
 * Handles the server messages for activities, turntables, dragon balls, month cards and rewards,
 * and sends the matching client requests. Start registers each (main, sub) command pair.
 * HandleNetMsg then switches on the main ID and the sub ID and passes the byte payload to a
 * private receiver. Each receiver decodes the payload with Converter and updates static stores
 * such as ActivitiesData, TurntableData and the master info held by TownMain, then refreshes the
 * windows that show them. The public static Send methods build request structs and send them
 * through HandleGameNetMessage. SendTurntableDraw stores the turntable ID in a static field, and
 * RcvTurntableReward reads it when the reply arrives, so a draw request must come before its
 * reward reply.
 */
using System;
using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
///     Activities messages handler
/// </summary>
public class ActivitiesNetMsg : GameMsgHandler
{
    #region Constant definition
    // 标记发送给活动列表数据状态, 1:开启, 2:关闭, 4:状态更新
    private const int STATUS_UPDATE = 4;
    private const int STATUS_OPEN = 1;
    private const int STATUS_CLOSE = 2;
    /// <summary>
    /// Zero is not in the list above. ManagerStatusChange treats it like a close for RedbagSnow and
    /// skips the dinner refresh for PreNewYear. RcvActiveUpdate produces 0 as a time status when it
    /// clamps a negative time.
    /// </summary>
    private const int STATUS_WEIT = 0;
    #endregion

    /// <summary>
    ///     Construction
    /// </summary>
    public ActivitiesNetMsg()
    {

    }

    #region Public foundation method
    #endregion

    #region Private foundation method
    // 在活动当中标记正在抽奖的类型
    private static int m_iApplyTurntableID = 0;

    /// <summary>
    /// Every pair registered here needs a matching case in HandleNetMsg. An unmatched sub ID under
    /// the activity main ID falls to the error log there.
    /// </summary>
    private void Start()
    {
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_UPDATE);      // 服务器发送活动列表数据
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_REWARD);      // 客户端请求领取活动奖励
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_DEL);         // 开启活动结束数据
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_DATA_ERROR);  // 活动列表数据错误
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_BAG_FULL);    // 背包已满
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_NO_DIAMOND); //活动时，钻石不够值
        
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_TURNTABLE_UPDATE); //转盘数据
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_TURNTABLE_NO_DIAMOND); //转盘钻石不够
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_TURNTABLE_NO_GOLD); //转盘金币不够
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_TURNTABLE_NO_TIMES); //转盘次数不够
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_TURNTABLE_REWARD); //领取转盘奖励
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_TURNTABLE_BROADCAST); //转盘中奖广播
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_CDKEY_INVALID); //CDKEY失效
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_PRESENT_ADD); //添加单个奖励
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_DRAGONBALL_SUC); //寻找龙珠成功
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_DRAGONBALL_FAIL); //寻找龙珠失败
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_DRAGONBALL_WISHING_SUC); //龙珠许愿成功
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_DRAGONBALL_WISHING_FAIL); //龙珠许愿失败

        // These four messages come under MAIN_G_ENTER_ENV, not the activity main ID. That is why
        // HandleNetMsg has to switch on the main ID before the sub ID.
        RegisterNetEvent(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ACTIVE_PRESENT); // 发送奖励详情
        RegisterNetEvent(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ACTIVE_PRESENT_DESC); // 发送描述
        RegisterNetEvent(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ACTIVE_DEC); // 发送活动描述
        RegisterNetEvent(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ACTIVE_REWARD_UPDATE); // 更新活动领取限制

        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_PRESENT_ERROR); // 发放奖励失败
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_PRESENT_SUC); // 发放奖励成功

        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_MONTH_CARD_RENEW_FAIL); // 月卡续费失败
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_MONTH_CARD_RENEW_INFO); // 月卡续费成功
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_MONTH_CARD_REWARD_FAIL); // 月卡领奖失败
        RegisterNetEvent(CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_MONTH_CARD_REWARD_INFO); // 月卡领奖成功

        if (ActivitiesData.GetAll().Count > 0)  // 城镇重搭(进入游戏的数据收齐时): 按已收到的活动放回年夜饭和活动按钮
        {
            FamilyReunionDinner.UpdateDinner();
            ActivityButtonList.UpdateDisplay();
        }
    }

    #region

    /// <summary>
    /// Used by both the find-failure and the wish-failure handlers. Each one indexes it with the
    /// reply's enFail value cast to ENUM_DragonBallFial.
    /// </summary>
    private XMap<ENUM_DragonBallFial, string> dragonBallString = new XMap<ENUM_DragonBallFial, string>()
    {
        {ENUM_DragonBallFial.DRAGONBALL_NO_ACCESS,"领主没有达到开启条件"},
        {ENUM_DragonBallFial.DRAGONBALL_CLOSE,"龙珠活动关闭"},
        {ENUM_DragonBallFial.DRAGONBALL_COMPLETE,"当天龙珠活动已完成"},
        {ENUM_DragonBallFial.DRAGONBALL_NO_RES,"资源不足"},
        {ENUM_DragonBallFial.DRAGONBALL_NO_BAG,"背包空间不足"},
        {ENUM_DragonBallFial.DRAGONBALL_NO_ELM_BAG,"纹章包空间不足"},
        {ENUM_DragonBallFial.DRAGONBALL_RECEIVED,"龙珠许愿奖励已领取"},
        {ENUM_DragonBallFial.DRAGONBALL_SEVERN_FULL,"已集齐七颗"},
    };

    #endregion
    #region

    /// <summary>
    /// Keyed by the iFail field of the month-card renew-failure and reward-failure replies. It
    /// covers codes 1 through 5, and the text goes through UILabelEx.Get before it is shown.
    /// </summary>
    XMap<int, string> monthCardString = new XMap<int, string>() {
        {1,"数据错误！"},
        {2,"钻石不足！"},
        {3,"活动未开启！"},
        {4,"月卡已过期！"},
        {5,"已领取过奖励！"},
    };
    #endregion

    /// <summary>
    ///     消息回调
    /// </summary>
    /// <param name="netData"></param>
    public override void HandleNetMsg(CMD_Net_Mes netData)
    {
        // Logs the sub ID of every incoming message before dispatch, whichever main ID it came
        // under.
        Debug.Log((CMD_GAME)netData.dwSubID);
        // Dispatch has two levels: the main ID picks the group, then the sub ID picks the
        // receiver. The same sub value under the wrong main ID is not handled.
        switch ((CMD_GAME)netData.dwMainID)
        {
            case CMD_GAME.MAIN_G_ENTER_ENV:
                switch ((CMD_GAME)netData.dwSubID)
                {
                    case CMD_GAME.SUB_G_ACTIVE_PRESENT:
                        RecvActivePresent(netData.byteData);
                        break;
                    case CMD_GAME.SUB_G_ACTIVE_PRESENT_DESC:
                        SUB_G_ACTIVE_PRESENT_DESC(netData.byteData);
                        break;
                    case CMD_GAME.SUB_G_ACTIVE_DEC:
                        SUB_G_ACTIVE_DEC(netData.byteData);
                        break;
                    case CMD_GAME.SUB_G_ACTIVE_REWARD_UPDATE:
                        SUB_G_ACTIVE_REWARD_UPDATE(netData.byteData);
                        break;
                    // Unknown sub IDs under ENTER_ENV are ignored silently, while the activity
                    // branch below logs an error for them.
                    default:
                        break;
                }
                break;

            case CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY:
                switch ((CMD_GAME)netData.dwSubID)
                {
                    case CMD_GAME.SUB_G_ACTIVE_UPDATE:
                        RcvActiveUpdate(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_ACTIVE_REWARD:
                        RcvActiveReward(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_ACTIVE_DEL:
                        RcvActiveDel(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_ACTIVE_DATA_ERROR:
                        // A configuration error carries no payload that gets read; only a fixed
                        // toast is shown.
                        Toast.Show("活动配置错误", null);
                        break;

                    case CMD_GAME.SUB_G_ACTIVE_BAG_FULL:
                        RcvActiveBagFull(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_ACTIVE_NO_DIAMOND:
                        RcvActiveNoDiamond(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_TURNTABLE_UPDATE:
                        RcvTurntableUpdate(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_TURNTABLE_NO_DIAMOND:
                        RcvTurntableNoDiamond(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_TURNTABLE_NO_GOLD:
                        RcvTurntableNoGold(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_TURNTABLE_NO_TIMES:
                        RcvTurntableNoTimes(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_TURNTABLE_REWARD:
                        RcvTurntableReward(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_CDKEY_INVALID:
                        RcvCDKeyInValid(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_TURNTABLE_BROADCAST:
                        RcvTurntableBroadcast(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_ACTIVE_PRESENT_SUC:
                        RecvPresentSuc(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_ACTIVE_PRESENT_ERROR:
                        RecvPresentError(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_ACTIVE_PRESENT_ADD:
                        SUB_G_ACTIVE_PRESENT_ADD(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_DRAGONBALL_SUC:
                        SUB_G_DRAGONBALL_SUC(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_DRAGONBALL_FAIL:
                        SUB_G_DRAGONBALL_FAIL(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_DRAGONBALL_WISHING_SUC:
                        SUB_G_DRAGONBALL_WISHING_SUC(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_DRAGONBALL_WISHING_FAIL:
                        SUB_G_DRAGONBALL_WISHING_FAIL(netData.byteData);
                        break;


                    case CMD_GAME.SUB_G_MONTH_CARD_RENEW_FAIL:
                        SUB_G_MONTH_CARD_RENEW_FAIL(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_MONTH_CARD_RENEW_INFO:
                        SUB_G_MONTH_CARD_RENEW_INFO(netData.byteData);
                        break;


                    case CMD_GAME.SUB_G_MONTH_CARD_REWARD_FAIL:
                        SUB_G_MONTH_CARD_REWARD_FAIL(netData.byteData);
                        break;

                    case CMD_GAME.SUB_G_MONTH_CARD_REWARD_INFO:
                        SUB_G_MONTH_CARD_REWARD_INFO(netData.byteData);
                        break;




                    default:
                        Debug.LogError("error msg !");
                        break;
                }

                break;

            default:
                Debug.LogError("error msg !");
                break;
        }
    }

    /// <summary>
    /// Removes this handler's registrations, so a destroyed component no longer receives the
    /// messages that Start registered.
    /// </summary>
    private void OnDestroy()
    {
        UnregisterNetEventSelf();
    }

    /// <summary>
    ///     接收活动奖励发送的消息   // ！此消息只用于活动期间的奖励显示
    /// </summary>
    /// <param name="bData">       消息内容  </param>
    private void RecvActivePresent(byte[] bData)
    {
        // Decodes the whole payload, from offset 0, into an array of fixed-layout present records.
        // SendPresentApply later reads one of them back by index.
        CMD_G_Present[] lPresentList = Converter.Bytes2Structs<CMD_G_Present>(bData, 0);

        ActivitiesData.AddPresentData(lPresentList);
    }

    /// <summary>
    ///     接收收取活动的消息信息
    /// </summary>
    /// <param name="bData">   消息内容   </param>
    private void SUB_G_ACTIVE_PRESENT_DESC(byte[] bData)
    {
        CMD_G_PresentDesc[] lPresentList = Converter.Bytes2Structs<CMD_G_PresentDesc>(bData, 0);

        ActivitiesData.AddPresentDesc(lPresentList);
    }

    /// <summary>
    ///     活动开启的时间
    /// </summary>
    /// <param name="bData"></param>
    private void SUB_G_ACTIVE_DEC(byte[] bData)
    {
        // Each description record updates the time of its own activity, one call per record. An
        // empty payload changes nothing.
        ActiveDsc[] data = Converter.Bytes2Structs<ActiveDsc>(bData, 0);
        foreach (var item in data)
        {
            ActivitiesData.ChangeActivitesTime(item);
        }
    }

    /// <summary>
    /// 更新活动状态
    /// </summary>
    /// <param name="bData"></param>
    private void SUB_G_ACTIVE_REWARD_UPDATE(byte[] bData)
    {
        // Each record updates the claim limits of its activity one at a time. No window is
        // refreshed here.
        G_ActiveEventReward[] lActives = Converter.Bytes2Structs<G_ActiveEventReward>(bData, 0);
        foreach (var item in lActives)
        {
            ActivitiesData.ChangeActivitesReward(item);
        }
    }

    /// <summary>
    ///     接收活动信息，更新活动数据
    /// </summary>
    /// <param name="bData">    消息内容   </param>
    private void RcvActiveUpdate(byte[] bData)
    {
        // Each record either creates a new activity entry or updates an existing one. A status
        // code is derived for each record and passed to ManagerStatusChange. The shared panels are
        // refreshed once after the loop.
        CMD_G_ActiveEventRewardUpdate[] lActiveList = Converter.Bytes2Structs<CMD_G_ActiveEventRewardUpdate>(bData, 0);

        CMD_G_ActiveEventRewardUpdate tmp;
        tmp = new CMD_G_ActiveEventRewardUpdate();

        foreach (CMD_G_ActiveEventRewardUpdate activeItem in lActiveList)
        {
            Debug.Log(activeItem.iTimeStatus+":"+ activeItem.iTime + ":"+ activeItem.iActiveQuanity + ":"+ activeItem.iActiveID);

            tmp = activeItem;
            // A negative remaining time is clamped to 0, and the time status is forced to 0 as
            // well. For example, iTime -5 with status 1 is stored as time 0, status 0.
            if (tmp.iTime < 0)
            {
                tmp.iTime = 0;
                tmp.iTimeStatus = 0;
            }

            ActivitiesData data = ActivitiesData.GetByID(tmp.iActiveID);
            if (data == null)
            {
                // 没得当前数据应当是后来才添加
                bool bFirst = false;
                // AddData reports through bFirst. When bFirst is set, ManagerStatusChange receives
                // eClose cast to int instead of the server's time status. Otherwise it receives
                // the raw iTimeStatus.
                data = ActivitiesData.AddData(tmp, out bFirst);
                if (bFirst)
                    tmp.iTimeStatus = (int)ActivityStatusControl.E_Status.eClose;

                ManagerStatusChange(data.GetActivityType(), tmp.iTimeStatus);
            }
            else
            {
                // 活动状态变更
                int openStatus = 0;

                // The stored status is compared with the incoming one before UpdateState is
                // applied. Stored open and incoming not open gives STATUS_CLOSE (2). Stored not
                // open and incoming open gives STATUS_OPEN (1). Any other pair gives STATUS_UPDATE
                // (4), even when nothing changed.
                if (data.GetOpenStatus() == ActivityStatusControl.E_Status.eOpen && tmp.iTimeStatus != (int)ActivityStatusControl.E_Status.eOpen)
                    openStatus = STATUS_CLOSE;
                else if (data.GetOpenStatus() != ActivityStatusControl.E_Status.eOpen && tmp.iTimeStatus == (int)ActivityStatusControl.E_Status.eOpen)
                    openStatus = STATUS_OPEN;
                else
                    openStatus = STATUS_UPDATE;

                data.UpdateState(tmp);
                ManagerStatusChange(data.GetActivityType(), openStatus);
            }

            // A per-item refresh that only the clan PvP final-eight type gets. All other types
            // rely on the refresh after the loop.
            switch (data.GetActivityType())
            {
                case (int)E_ActivityType.E_Type_SCPvPFinalEight:
                    {
                        MasterWnd.UpdateDisplay<WndSCPvPFinalEight>(ServerClanPvPData.myData);
                    }
                    break;
            }
        }

        // These refreshes run once per message, after all records are processed, even when the
        // list was empty.
        MasterWnd.UpdateDisplay<ActivitiesMainPanel>(new CMD_G_ActiveEventRewardUpdate());
        MasterWnd.UpdateDisplay<AccumulateChargePanel>(null);
        FamilyReunionDinner.UpdateDinner();
        MainUI.UpdateLayout(null);

        ActivityButtonList.UpdateDisplay();
    }

    /// <summary>
    ///     接收领取活动奖励的消息回应
    /// </summary>
    /// <param name="bData">  消息内容  </param>
    private void RcvActiveReward(byte[] bData)
    {
        // The reply's resource fields are assigned, not added. They replace the stored master
        // values as new totals.
        CMD_G_ActiveEventReward lReward = Converter.Bytes2Struct<CMD_G_ActiveEventReward>(bData);

        CMD_G_MasterData network = TownMain.GetMasterInfo();

        network.iGold = lReward.iGold;
        network.iFood = lReward.iFood;
        network.iGradeXp = lReward.iXP;
        network.iPotential = lReward.iTalent;
        network.iRankXp = lReward.iPrestige;
        network.iStamina = lReward.iStamina;
        network.iDiamond = lReward.iDiamod;

        TownMain.SetMasterInfo(network);

        ActivitiesData lActData = ActivitiesData.GetByID(lReward.iAEID);

        // An unknown activity ID returns here. The master info has already been updated by then,
        // but no panel or button is refreshed.
        if (lActData == null)
            return;
        // The stored record is edited and then written back through UpdateState below. The ID is
        // set from the reply so the record matches the activity that was claimed.
        CMD_G_ActiveEventRewardUpdate lActive = lActData.GetNetData();
        lActive.iActiveID = lReward.iAEID;

        // 在此添加对更新的显示
        if (lActData.GetActivityType() != (int)E_ActivityType.E_Type_Khana)
        {
            // Any type other than Khana is marked complete after a single successful claim.
            lActive.iActiveStatus = (int)ActivityStatusControl.E_CompeleteStatus.eComplete;
        }
        else
        {
            // 特殊处理卡娜丝大人的签到。签到时间到，且当前次数已大于等于时增加一次
            if (lActData.GetLeftTimes() <= 1)
            {
                // Khana increments its quantity and completes only when GetLeftTimes is 1 or less.
                // With 1 left, quantity goes from 3 to 4 and the status becomes complete. With 3
                // left, only the ID is rewritten.
                lActive.iActiveQuanity += 1;
                lActive.iActiveStatus = (int)ActivityStatusControl.E_CompeleteStatus.eComplete;
            }
        }

        lActData.UpdateState(lActive);

        MasterWnd.UpdateDisplay<ActivitiesMainPanel>(lActive);
        MasterWnd.UpdateDisplay<BuyGiftBagPanel>(null);
        FamilyReunionDinner.UpdateDinner();
        MainUI.UpdateLayout(null);

        ActivityButtonList.UpdateDisplay();
    }

    #region ActivityDelParam

    /// <summary>
    /// Each record holds one int, so Bytes2Structs splits the payload into a list of activity IDs.
    /// </summary>
    private struct delActiveStruct
    {
        public int id;
    }

    #endregion

    /// <summary>
    ///     活动过期删除消息
    /// </summary>
    /// <param name="bData">  消息内容  </param>
    private void RcvActiveDel(byte[] bData)
    {
        delActiveStruct[] lActiveList = Converter.Bytes2Structs<delActiveStruct>(bData, 0);

        ActivitiesData deldata = null;
        foreach (delActiveStruct act in lActiveList)
        {
            // Remove returns the removed entry, or null for an unknown ID. Only entries that were
            // actually removed get the close handling.
            deldata = ActivitiesData.Remove(act.id);
            if (deldata != null)
            {
                ManagerStatusChange(deldata.GetActivityType(), STATUS_CLOSE);
            }
        }

        // The activities panel and the layout are refreshed once, after all deletions.
        MasterWnd.UpdateDisplay<ActivitiesMainPanel>(new CMD_G_ActiveEventRewardUpdate());

        MainUI.UpdateLayout(null);
    }

    /// <summary>
    ///     背包满了的提示
    /// </summary>
    /// <param name="bData"></param>
    private void RcvActiveBagFull(byte[] bData)
    {
        // The payload is ignored; only the localized message is shown.
        Toast.Show(UILabelEx.Get("背包已满，请先清理背包"));
    }

    /// <summary>
    ///     转盘钻石不够提示
    /// </summary>
    /// <param name="bData"></param>
    private void RcvActiveNoDiamond(byte[] bData)
    {
        Toast.Show("您的钻石不足，请充值");
    }

    /// <summary>
    ///     转盘数据
    /// </summary>
    /// <param name="bData"></param>
    private void RcvTurntableUpdate(byte[] bData)
    {
        // Upserts each turntable by ID. A new ID is added, and a known ID has its data replaced
        // through SetNewData. No window is refreshed here.
        CMD_G_TurntableInfo[] lTurntable = Converter.Bytes2Structs<CMD_G_TurntableInfo>(bData, 0);
        TurntableData newData = null;
        foreach (CMD_G_TurntableInfo turntableItem in lTurntable)
        {
            Debug.LogError("——————————————收到转盘数据 ：" + turntableItem.iTurntableID + ":" + turntableItem.reward.Length + ":" + turntableItem.iOpen);
            newData = TurntableData.FindTurnTableByType(turntableItem.iTurntableID);
            if (newData == null)
            {
                newData = TurntableData.AddTurntable(turntableItem);
            }
            else
            {
                newData.SetNewData(turntableItem);
            }
        }
    }

    /// <summary>
    ///     转盘钻石不够
    /// </summary>
    /// <param name="bData"></param>
    private void RcvTurntableNoDiamond(byte[] bData)
    {
        // All three turntable failure handlers first tell the lottery panel that the draw failed,
        // then show their own toast.
        LotteryActivitiesPanel.TurntableError();
        Toast.Show(UILabelEx.Get("您的幸运石不足，请到商城购买！"));
    }

    /// <summary>
    ///     转盘金币不够
    /// </summary>
    /// <param name="bData"></param>
    private void RcvTurntableNoGold(byte[] bData)
    {
        LotteryActivitiesPanel.TurntableError();
        Toast.Show(UILabelEx.Get("您的金币不足，请去淘金！"));
    }

    /// <summary>
    ///     转盘次数不够
    /// </summary>
    /// <param name="bData"></param>
    private void RcvTurntableNoTimes(byte[] bData)
    {
        LotteryActivitiesPanel.TurntableError();
        Toast.Show(UILabelEx.Get("您的次数已用完！"));
    }

    /// <summary>
    ///     领取转盘奖励
    /// </summary>
    /// <param name="bData"></param>
    private void RcvTurntableReward(byte[] bData)
    {
        // Reuses the activity reward layout. Here iAEID is passed to ReduseTime on the turntable,
        // not used to look up an activity.
        CMD_G_ActiveEventReward lReward = Converter.Bytes2Struct<CMD_G_ActiveEventReward>(bData);

        // Looks up the turntable that the last SendTurntableDraw recorded. If none is found, for
        // example when the field is still 0, it logs and returns before the master info changes.
        TurntableData lTurntable = TurntableData.FindTurnTableByType(m_iApplyTurntableID);
        if (lTurntable == null)
        {
            Debug.LogError("error type = " + m_iApplyTurntableID);
            return;
        }


        Debug.Log("Turn: "+lReward.iAEID);
        lTurntable.ReduseTime(lReward.iAEID);

        CMD_G_MasterData network = TownMain.GetMasterInfo();

        // As with activity rewards, these are totals that replace the stored values, not amounts
        // added to them.
        network.iGold = lReward.iGold;
        network.iFood = lReward.iFood;
        network.iGradeXp = lReward.iXP;
        network.iPotential = lReward.iTalent;
        network.iRankXp = lReward.iPrestige;
        network.iStamina = lReward.iStamina;
        network.iDiamond = lReward.iDiamod;

        //打开后要打开UI，此处做个标志
        MasterData.Status = MasterData.MasterStatus.STAT_TURNTABLE;
        // The status flag is set before the master info is stored and before the wheel animation
        // starts.
        TownMain.SetMasterInfo(network);

        LotteryActivitiesPanel.TurntalbeRun();

        // Only turntable ID 1 is checked here, whichever turntable was drawn. The button list is
        // refreshed only when that one has no draws left.
        if(TurntableData.FindTurnTableByType(1).GetLeftTime() <= 0)
        {
            //刷新按钮
            ActivityButtonList.UpdateDisplay();
        }
    }

    /// <summary>
    ///     CDKEY失效提示
    /// </summary>
    /// <param name="bData"></param>
    private void RcvCDKeyInValid(byte[] bData)
    {
        Toast.Show(UILabelEx.Get("无效的CDKEY！,请确认输入正确！"));
    }

    /// <summary>
    ///     转盘中奖广播
    /// </summary>
    /// <param name="bData"></param>
    private void RcvTurntableBroadcast(byte[] bData)
    {
        // AddBroadcast stores the broadcast and returns the text that is posted to the world
        // channel.
        CMD_G_TurntableBroadcast broadcast = Converter.Bytes2Struct<CMD_G_TurntableBroadcast>(bData);
        string per = TurntableData.AddBroadcast(broadcast);
        // The turntable panel is refreshed only when the winner's nickname is not the local
        // master's.
        if (TownMain.MasterInfo.cNickName != broadcast.cNickName)
        {
            MasterWnd.UpdateDisplay<TurntablePanel>(null);
        }
        ChatMessage.BroadSystemMsg(per, 3, (int)ChatMessage.EChannel.WORLD);
    }

    /// <summary>
    ///     奖励领取成功
    /// </summary>
    /// <param name="bData"></param>
    private void RecvPresentSuc(byte[] bData)
    {
        // The whole payload is read as a single int, the ID of the present to delete.
        int delID = Converter.Bytes2Int(bData);

        Toast.Show("奖励领取成功!");

        ActivitiesData.DeleteOne(delID);

        MasterWnd.UpdateDisplay<CompensationPanel>(null);
        // Refreshes the current window in addition to the compensation panel and the main layout.
        MasterWnd.Wnd.UpdateDisplay(null);
        MainUI.UpdateLayout(null);
    }

    /// <summary>
    ///     奖励领取失败
    /// </summary>
    /// <param name="bData"></param>
    private void RecvPresentError(byte[] bData)
    {
        Toast.Show("该奖励已领取过了!");
    }


    /// <summary>
    /// 添加单个奖励
    /// </summary>
    /// <param name="bData"></param>
    private void SUB_G_ACTIVE_PRESENT_ADD(byte[] bData)
    {
        // One added present is split into a present record and a description record that share
        // iSLotID. It goes into the same stores that the batch messages fill.
        CMD_G_PresentAdd add = Converter.Bytes2Struct<CMD_G_PresentAdd>(bData);

        ActivitiesData.AddPresentData(new CMD_G_Present()
        {
            dwUID = add.dwUID,
            iIndex = add.iIndex,
            iP_Count = add.iP_Count,
            iP_ID = add.iP_ID,
            iSLotID = add.iSLotID,
        });

        ActivitiesData.AddPresentDesc(new CMD_G_PresentDesc()
        {
            iSLotID = add.iSLotID,
            cDesc = add.cDesc
        });

        MasterWnd.UpdateDisplay<CompensationPanel>(null);
        MasterWnd.Wnd.UpdateDisplay(null);
        MainUI.UpdateLayout(null);
    }

    /// <summary>
    /// 寻找龙珠成功
    /// </summary>
    /// <param name="bData"></param>
    private void SUB_G_DRAGONBALL_SUC(byte[] bData)
    {
        var data = Converter.Bytes2Struct<CMD_G_DragonBallFindSuc>(bData);
        // Only entries with iType 1 are applied to the master info through SetDataByType. Each
        // entry fetches and stores the info again, so several entries add up in turn.
        foreach (var item in data.normalValue)
        {
            if (item.iType == 1)
            {
                Debug.LogError("==========" + item.iID + "..." + item.iCount);
                CMD_G_MasterData network = TownMain.GetMasterInfo();
                TownMain.SetDataByType(item.iID, item.iCount, ref network);

                TownMain.SetMasterInfo(network);
            }
        }


        MasterWnd.UpdateDisplay<WndDragonBall>(null);
        // Plays an animation sized by the current ball count. When it finishes, it opens the
        // result window for the ball ID in the reply. Both depend on WndDragonBallFind.mIntance
        // being set.
        MultipleAnimation.Create(WndDragonBallFind.mIntance.gameObject, DragonBallData.myData.GetBallNum(), () =>
        {
            WndDBFindResult.Create(WndDragonBallFind.mIntance.gameObject, data.iDragonBallID);
        });

    }

    /// <summary>
    /// 寻找龙珠失败
    /// </summary>
    /// <param name="bData"></param>
    private void SUB_G_DRAGONBALL_FAIL(byte[] bData)
    {
        var data = Converter.Bytes2Struct<CMD_G_DragonBallFindFail>(bData);
        // Shows the text for the failure code in the reply, using the shared dragon-ball map.
        Toast.Show(dragonBallString[(ENUM_DragonBallFial)data.enFail]);
    }

    /// <summary>
    /// 龙珠许愿成功
    /// </summary>
    /// <param name="bData"></param>
    private void SUB_G_DRAGONBALL_WISHING_SUC(byte[] bData)
    {
        var data = Converter.Bytes2Struct<CMD_G_DragonBallWishSuc>(bData);
        foreach (var item in data.normalValue)
        {
            // Same rule as a successful find: only type 1 entries change the master info, each
            // applied in turn.
            if (item.iType == 1)
            {
                CMD_G_MasterData network = TownMain.GetMasterInfo();
                TownMain.SetDataByType(item.iID, item.iCount, ref network);
                TownMain.SetMasterInfo(network);
            }
        }


        // GetInstance can return null when the window is not open. In that case the wish button is
        // not refreshed.
        WndDragonBall WDB = MasterWnd.GetInstance<WndDragonBall>();
        if(WDB != null)
        {
            WDB.UpdateWishingButton();
        }
    }

    /// <summary>
    /// 龙珠许愿失败
    /// </summary>
    /// <param name="bData"></param>
    private void SUB_G_DRAGONBALL_WISHING_FAIL(byte[] bData)
    {
        var data = Converter.Bytes2Struct<CMD_G_DragonBallWishFail>(bData);
        Toast.Show(dragonBallString[(ENUM_DragonBallFial)data.enFail]);
    }

    /// <summary>
    /// 月卡续费失败
    /// </summary>
    /// <param name="bData"></param>
    private void SUB_G_MONTH_CARD_RENEW_FAIL(byte[] bData)
    {
        var data = Converter.Bytes2Struct<CMD_G_MonthCardRenewFail>(bData);
        Toast.Show(UILabelEx.Get(monthCardString[data.iFail]));
    }

    /// <summary>
    /// 月卡续费成功
    /// </summary>
    /// <param name="bData"></param>
    private void SUB_G_MONTH_CARD_RENEW_INFO(byte[] bData)
    {
        var data = Converter.Bytes2Struct<CMD_G_MonthCardRenewInfo>(bData);
        //更新活动状态
        ActivitiesData data2 = ActivitiesData.GetByID(4101);
        // The renewal's iTime is written into iActiveQuanity of the activity with ID 4101. The
        // diamonds from the reply then replace the stored amount.
        CMD_G_ActiveEventRewardUpdate updata = data2.GetNetData();
        updata.iActiveQuanity = (int)data.iTime;
        data2.UpdateState(updata);
        //更新钻石
        CMD_G_MasterData network = TownMain.GetMasterInfo();
        network.iDiamond = data.iDiamod;
        TownMain.SetMasterInfo(network);

        MasterWnd.GetInstance<MonthCardWnd>().UpDateDisPlay();
    }

    /// <summary>
    /// 月卡领奖失败
    /// </summary>
    /// <param name="bData"></param>
    private void SUB_G_MONTH_CARD_REWARD_FAIL(byte[] bData)
    {
        var data = Converter.Bytes2Struct<CMD_G_MonthCardRewardFail>(bData);
        Toast.Show(UILabelEx.Get(monthCardString[data.iFail]));
    }

    /// <summary>
    /// 月卡领奖成功
    /// </summary>
    /// <param name="bData"></param>
    private void SUB_G_MONTH_CARD_REWARD_INFO(byte[] bData)
    {
        var data = Converter.Bytes2Struct<CMD_G_MonthCardRewardInfo>(bData);
        //更新活动状态
        ActivitiesData data2 = ActivitiesData.GetByID(4101);
        // A claimed month-card reward marks activity 4101 complete. The diamond total from the
        // reply replaces the stored amount.
        CMD_G_ActiveEventRewardUpdate updata = data2.GetNetData();
        updata.iActiveStatus = (int)ActivityStatusControl.E_CompeleteStatus.eComplete;
        data2.UpdateState(updata);
        //发送奖励
        CMD_G_MasterData network = TownMain.GetMasterInfo();
        network.iDiamond = data.iDiamod;
        TownMain.SetMasterInfo(network);

        MasterWnd.GetInstance<MonthCardWnd>().UpDateDisPlay();
    }
    #endregion

    #region Public operation method

    /// <summary>
    ///     发送活动领取的请求
    /// </summary>
    /// <param name="data">   活动数据   </param>
    public static bool SendActiveRequest(ActivitiesData data)
    {
        // Checks run in this order: missing data, completion state, remaining times, open status.
        // The first one that fails shows a toast and returns false. A true result only means the
        // request was sent.
        if (data == null)
        {
            Toast.Show("此活动未开启或已关闭！");
            return false;
        }

        if (data.GetCompeleteState() != (int)ActivityStatusControl.E_CompeleteStatus.eNotComplete)
        {
            Toast.Show(UILabelEx.Get("点你妹啊，我的红包早被你抢走了！"));
            return false;
        }

        if (data.GetLeftTimes() <= 0)
        {
            Toast.Show(UILabelEx.Get("点你妹啊，我的红包早被你抢走了！"));
            return false;
        }

        if (data.GetOpenStatus() != ActivityStatusControl.E_Status.eOpen)
        {
            Toast.Show("此活动未开启或已关闭！");
            return false;
        }

        // Hands off to the int overload, which builds and sends the request.
        SendActiveRequest(data.GetID());
        return true;
    }
    /// <summary>
    ///     发送活动领取的请求
    /// </summary>
    /// <param name="iID">   服务器传过来的活动编号   </param>
    public static void SendActiveRequest(int iID)
    {
        CMD_G_ActiveEventRewardRequest lActiveRequest;
        lActiveRequest = new CMD_G_ActiveEventRewardRequest();

        // The request carries the player's game ID and the activity ID. The reply comes back as
        // SUB_G_ACTIVE_REWARD and is handled by RcvActiveReward.
        lActiveRequest.dwUserID = PlayerInfo.m_dwGameID;
        lActiveRequest.iActiveID = iID;           // 获取活动编号

        byte[] params_type = Converter.Struct2Bytes<CMD_G_ActiveEventRewardRequest>(lActiveRequest);
        HandleGameNetMessage.SendNetData(params_type, CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_REWARD_REQUEST);
    }

    /// <summary>
    ///     申请验证码
    /// </summary>
    /// <param name="strTel">    要验证的电话   </param>
    public static void SendVerficationApply(string strTel)
    {

    }

    /// <summary>
    ///     发送验证信息的确认
    /// </summary>
    /// <param name="strVerfication">   验证码   </param>
    public static void SendVerficationConfirm(string strVerfication)
    {

    }

    /// <summary>
    ///     进入转盘界面
    /// </summary>
    /// <param name="iID">  转盘 ID号  </param>
    public static void SendTurntableDraw(int iID)
    {
        CMD_G_TurntableDrawRequest lActiveRequest;
        lActiveRequest = new CMD_G_TurntableDrawRequest();

        lActiveRequest.dwUserID = PlayerInfo.m_dwGameID;
        lActiveRequest.iTurntableID = iID;           // 获取活动编号

        // Only one pending draw is tracked. A second draw before the reply overwrites this, and
        // the reward is then applied to the later turntable.
        m_iApplyTurntableID = iID;

        byte[] params_type = Converter.Struct2Bytes<CMD_G_TurntableDrawRequest>(lActiveRequest);
        HandleGameNetMessage.SendNetData(params_type, CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_TURNTABLE_DRAW);
    }

    /// <summary>
    ///     发送CDKEY的请求
    /// </summary>
    /// <param name="strKey">  领取CDKEY的码  </param>
    public static void SendCDKeyRequest(string strKey)
    {
        CMD_G_CDKEYReward lCDKey;
        lCDKey = new CMD_G_CDKEYReward();

        // The key string is copied into the struct as given, with no checks. An invalid key is
        // answered with SUB_G_CDKEY_INVALID.
        lCDKey.cCDKEY = strKey;
        lCDKey.dwUserID = PlayerInfo.m_dwGameID;

        byte[] params_type = Converter.Struct2Bytes<CMD_G_CDKEYReward>(lCDKey);
        HandleGameNetMessage.SendNetData(params_type, CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_CDKEY_REWARD);
    }

    // 请求领取奖励
    public static void SendPresentApply(int iIndex)
    {
        // Reads the stored present by index, stamps the player's ID on it and sends the same
        // struct back. The answer is SUB_G_ACTIVE_PRESENT_SUC or SUB_G_ACTIVE_PRESENT_ERROR.
        CMD_G_Present lPresent = ActivitiesData.GetPresentData(iIndex);

        lPresent.dwUID = PlayerInfo.m_dwGameID;
        byte[] params_type = Converter.Struct2Bytes(lPresent);
        HandleGameNetMessage.SendNetData(params_type, CMD_GAME.MAIN_G_ACTIVE_EVENT_CITY, CMD_GAME.SUB_G_ACTIVE_PRESENT);
    }

    /// <summary>
    /// Runs side effects for each activity type when its status changes. Types without a case are
    /// ignored. iStatus is compared against the STATUS_ constants.
    /// </summary>
    private static void ManagerStatusChange(int iType, int iStatus)
    {
        switch (iType)
        {
            case (int)E_ActivityType.E_Type_RedbagSnow:
                {
                    if (iStatus == STATUS_UPDATE)
                    {
                        // An update deletes red-bag workers with argument 1. An open starts
                        // workers only in the player's own town. A close or status 0 stops them
                        // all.
                        WorkerMain.DeleteRedBag(1);
                    }
                    else if (iStatus == STATUS_OPEN)
                    {
                        if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
                            WorkerMain.StartWork(null, 0, TownMain.GetMasterInfo().iMaxWorker, E_WorkerMainState.eRedBag);
                        //发送消息
                        ChatMessage.BroadSystemMsg("[ff0000]有些不守规矩的工人拿了加班费不加班，正在城里乱跑呢，领主大人赶紧揪出这些懒惰的家伙吧。[-]", (int)ChatMessage.EBroadcastType.DEFAULT_BROADCAST, (int)ChatMessage.EChannel.WORLD);
                    }
                    else if (iStatus == STATUS_CLOSE || iStatus == STATUS_WEIT)
                    {
                        WorkerMain.AllStopRedBag();
                    }
                }
                break;

            case (int)E_ActivityType.E_Type_PreNewYear:
                {
                    // The dinner is refreshed for any status except 0. The world broadcast is sent
                    // only on open.
                    if (iStatus != STATUS_WEIT)
                    {
                        FamilyReunionDinner.UpdateDinner();
                    }

                    if (iStatus == STATUS_OPEN)
                    {
                        //发送消息
                        ChatMessage.BroadSystemMsg("[ff0000]年夜饭已经全部上桌了，小伙伴们赶紧坐好大吃大喝吧。（除夕，19:00~22:00和元宵节19:00~22:00可以免费领取年夜饭！）[-]", (int)ChatMessage.EBroadcastType.DEFAULT_BROADCAST, (int)ChatMessage.EChannel.WORLD);
                    }
                }
                break;
            case (int)E_ActivityType.E_Type_PVPKill:
                {
                    if(iStatus == STATUS_OPEN)
                    {
                        ActivitiesData data = ActivitiesData.GetFirstDataByType(iType);
                        // On open, a countdown is created from the status time of the first
                        // activity of this type.
                        TimeCountDown.Create((int)data.GetStatusTime());
                    }
                }
                break;
            case (int)E_ActivityType.E_Type_SCBuildingUP:
                {
                    Debug.LogError("51活动");
                    // Building effects are reapplied to every building, whatever status was
                    // passed.
                    foreach (BuildingDataInfo item in BuildingManager.buildingDataList.Values)
                    {
                        SetBuildingActivity(item);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 设置建筑活动
    /// </summary>
    /// <param name="buildData"></param>
    public static void SetBuildingActivity(BuildingDataInfo buildData)
    {
        // Only workshops and business halls above grade 0 are changed. The effect is on when the
        // first building-upgrade activity has iActiveStatus above 0. For example, status 1 sets
        // activityEffect to the type value and status 0 sets it to 0. The model is updated only
        // when CanUpdateDisplay allows it.
        if (buildData.iBuildingType == (int)BuildingType.BUILDING_WORKSHOP || buildData.iBuildingType == (int)BuildingType.BUILDING_BUSINESSHALL)
        {
            if(buildData.iBuildingGrade <= 0)
            {
                return;
            }
            bool buildingfirstsc = false;
            ActivitiesData data = ActivitiesData.GetFirstDataByType((int)E_ActivityType.E_Type_SCBuildingUP);
            if (data != null)
            {
                buildingfirstsc = data.GetNetData().iActiveStatus > 0 ? true : false;
            }
            buildData.activityEffect = buildingfirstsc ? (int)E_ActivityType.E_Type_SCBuildingUP : 0;
            if (buildData.CanUpdateDisplay())
            {
                buildData.buildingModel.activityEffect = buildData.activityEffect;
                buildData.buildingModel.SetActivityEffect(buildingfirstsc);
            }
        }
    }

    #endregion
}
