/*
 * Tracks town events (building, fight, pet, treasure and worker) that the server pushes, and
 * applies award and timeout results to the game objects they belong to. Each event is a type plus
 * an index into that type's config table, and ScriptInfo turns the index into an event id and, for
 * buildings, a building id. The static m_EventList holds the events that are active now:
 * RevLoginInfo refills it, RcvHappen adds to it, and RevAward and RecTimeOut remove from it.
 * HandleNetMsg routes the four message pairs that RegisterMsg subscribes in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EventNetMsg : GameMsgHandler
{
    /// <summary>
    /// Static, so it outlives this component; Start reads it to restore treasures, and
    /// ClearEventData empties it.
    /// </summary>
    public static List<CMD_G_Event> m_EventList = new List<CMD_G_Event>();

    void Start()
    {
        RegisterMsg();
        foreach (CMD_G_Event ce in m_EventList)  // 城镇重搭(进入游戏的数据收齐时): 放回已收到的宝箱事件
        {
            if (ce.et != ENUM_EventType.EVENT_TREASURE)
                continue;
            G_NormalEventProbability gTreaEvent = new G_NormalEventProbability();
            ScriptInfo.GetTreasueEvent(ce.iIndex, ref gTreaEvent);
            Treasure.CreateTreasure(gTreaEvent.iEventID, ce.iIndex);
        }
    }
    /// <summary>
    /// Returns the event id from the type's config row at index. Fight events and unknown types
    /// return 0, and unknown types also log an error, so a 0 result means no table lookup was made.
    /// </summary>
    public static int GetEventID(int index, ENUM_EventType eEventType)
    {
        switch (eEventType)
        {
            case ENUM_EventType.EVENT_BUILDING:
                G_BuildingEventProbability buildingEventProbability = new G_BuildingEventProbability();
                ScriptInfo.GetBuildingEvent(index, ref buildingEventProbability);
                return buildingEventProbability.iEventID;
            case ENUM_EventType.EVENT_FIGHT:
                break;
            case ENUM_EventType.EVENT_PET:
                G_NormalEventProbability petEP = new G_NormalEventProbability();
                ScriptInfo.GetPetEvent(index, ref petEP);
                return petEP.iEventID;
            case ENUM_EventType.EVENT_TREASURE:
                G_NormalEventProbability treaEP = new G_NormalEventProbability();
                ScriptInfo.GetTreasueEvent(index, ref treaEP);
                return treaEP.iEventID;
            case ENUM_EventType.EVENT_WORKER:
                G_NormalEventProbability workEP = new G_NormalEventProbability();
                ScriptInfo.GetWorkerEvent(index, ref workEP);
                return workEP.iEventID;
            default:
                Debug.LogError(eEventType);
                break;
        }
        return 0;
    }
    /// <summary>
    /// Only building events carry a building id; any other type logs an error and returns 0.
    /// </summary>
    int GetBuildingID(int index, ENUM_EventType eEventType)

    {
        switch (eEventType)
        {
            case ENUM_EventType.EVENT_BUILDING:
                G_BuildingEventProbability buildingEventProbability = new G_BuildingEventProbability();
                ScriptInfo.GetBuildingEvent(index, ref buildingEventProbability);
                return buildingEventProbability.iBuildID;
            default:
                Debug.LogError(eEventType);
                break;
        }
        return 0;
    }

  



    /// <summary>
    /// Handles the server's award result. It looks up the award row by event id and award id, fills
    /// an AwardItemsInfo, refreshes the master's totals, hands the award to the owner of the event
    /// and finally drops the event from m_EventList.
    /// </summary>
    void RevAward(byte[] bData)

    {
        CMD_G_AwardEvent ce = Converter.Bytes2Struct<CMD_G_AwardEvent>(bData);
        AwardItemsInfo awardItemsInfo = new AwardItemsInfo();
        // The event id is resolved the same way as for any event, so a fight event looks up its
        // award with event id 0.
        int iEventID = GetEventID(ce.iIndex, (ENUM_EventType)ce.et);

        G_EventAward gEventAward = new G_EventAward();
        ScriptInfo.GetEventAward(iEventID, ce.iAwardID, ref gEventAward);



        // Food, gold and xp are table values scaled by the master's grade and the domestic rate
        // through G_GetEventFinishAward. Civilization and prop counts come straight from the
        // table, while the prop ids come from the message.
        float rat = TownMain.DomesticRat;

        int iGrade = TownMain.GetMasterInfo().iGrade;

        awardItemsInfo.iCivi = gEventAward.iCivi;
        awardItemsInfo.iFood = ScriptMethod.G_GetEventFinishAward(gEventAward.fFood, iGrade, rat);
        awardItemsInfo.iGold = ScriptMethod.G_GetEventFinishAward(gEventAward.fGold, iGrade, rat);
        awardItemsInfo.iProp1 = ce.iProp1;
        awardItemsInfo.iPropNum1 = gEventAward.iPropNum1;
        awardItemsInfo.iProp2 = ce.iProp2;
        awardItemsInfo.iPropNum2 = gEventAward.iPropNum2;
        awardItemsInfo.iXp = ScriptMethod.G_GetEventFinishAward(gEventAward.fXp, iGrade, rat);

        // The totals are written from the message before any per-type handler runs.
        UpdateMasterInfo(ce);

        Debug.Log(gEventAward.fGold);
        switch ((ENUM_EventType)ce.et)
        {
            case ENUM_EventType.EVENT_BUILDING:
                G_BuildingEventProbability gBuildingEvent = new G_BuildingEventProbability();
                ScriptInfo.GetBuildingEvent(ce.iIndex, ref gBuildingEvent);
                BuildingManager.GetBuildingData(gBuildingEvent.iBuildID).SetEventComplete(ref awardItemsInfo);
                break;
            case ENUM_EventType.EVENT_FIGHT:
                // A fight award is repackaged as a battle result with 16 goods slots, of which
                // only the first two are filled; diamonds are fixed at 0.
                CMD_G_FightingReward cMD_G_Fighting = new CMD_G_FightingReward();
                cMD_G_Fighting.iGoods = new int[16];
                cMD_G_Fighting.iGoodsCount = new int[16];
                cMD_G_Fighting.iDiamond = 0;
                cMD_G_Fighting.iExperience = awardItemsInfo.iXp;
                cMD_G_Fighting.iGold = awardItemsInfo.iGold;
                cMD_G_Fighting.iGoods[0] = awardItemsInfo.iProp1;
                cMD_G_Fighting.iGoods[1] = awardItemsInfo.iProp2;
                cMD_G_Fighting.iGoodsCount[0] = awardItemsInfo.iPropNum1;
                cMD_G_Fighting.iGoodsCount[1] = awardItemsInfo.iPropNum2;

                BattleMain.SetResultData(cMD_G_Fighting);
                break;
            case ENUM_EventType.EVENT_PET:
                G_NormalEventProbability gPetEvent = new G_NormalEventProbability();
                ScriptInfo.GetPetEvent(ce.iIndex, ref gPetEvent);
                break;
            case ENUM_EventType.EVENT_TREASURE:
                G_NormalEventProbability gTreaEvent = new G_NormalEventProbability();
                ScriptInfo.GetTreasueEvent(ce.iIndex, ref gTreaEvent);
                Treasure.RemoveEventIndex(ce.iIndex);
                Treasure.GetTreasureAward(gTreaEvent.iEventID, ce.iAwardID);
                break;
            case ENUM_EventType.EVENT_WORKER:
                G_NormalEventProbability gWorkEvent = new G_NormalEventProbability();
                ScriptInfo.GetWorkerEvent(ce.iIndex, ref gWorkEvent);
                WorkerMain.WorkerGetEventAward(gWorkEvent.iEventID);
                break;
            default:
                Debug.LogError(ce.et);
                break;
        }
        // List.Remove matches by Equals, so the key is rebuilt from the current user id plus the
        // message's index and type, to match the entry that RcvHappen or RevLoginInfo stored.
        CMD_G_Event cMD_G_Event = new CMD_G_Event();
        cMD_G_Event.dwUserID = PlayerInfo.m_dwGameID;
        cMD_G_Event.iIndex = ce.iIndex;
        cMD_G_Event.et = (ENUM_EventType)ce.et;
        m_EventList.Remove(cMD_G_Event);
    }
    /// <summary>
    /// Handles the server's timeout for an event. It tells the building, treasure or worker that
    /// owns the event, then removes it from m_EventList the same way RevAward does.
    /// </summary>
    void RecTimeOut(byte[] bData )
    {
        CMD_G_EventTimeOut ce = Converter.Bytes2Struct<CMD_G_EventTimeOut>(bData);
        Debug.Log(ce.et);
        switch (ce.et)
        {
            case ENUM_EventType.EVENT_BUILDING:
                G_BuildingEventProbability gBuildingEvent = new G_BuildingEventProbability();
                ScriptInfo.GetBuildingEvent(ce.iIndex, ref gBuildingEvent);
                BuildingDataInfo building = BuildingManager.GetBuildingData(gBuildingEvent.iBuildID);
                // GetBuildingData can return null; then no building gets the timeout, but the
                // event is still removed below.
                if (building != null)
                    building.SetBuildingEventTimeOut(gBuildingEvent.iEventID);
                break;
            case ENUM_EventType.EVENT_FIGHT:
                break;
            case ENUM_EventType.EVENT_PET:
                G_NormalEventProbability gPetEvent = new G_NormalEventProbability();
                ScriptInfo.GetPetEvent(ce.iIndex, ref gPetEvent);
                break;
            case ENUM_EventType.EVENT_TREASURE:
                G_NormalEventProbability gTreaEvent = new G_NormalEventProbability();
                ScriptInfo.GetTreasueEvent(ce.iIndex, ref gTreaEvent);
                // A treasure drops the index from its own tracking before the timeout is applied.
                Treasure.RemoveEventIndex(ce.iIndex);
                Treasure.EventTimeOut(gTreaEvent.iEventID);
                break;
            case ENUM_EventType.EVENT_WORKER:
                G_NormalEventProbability gWorkEvent = new G_NormalEventProbability();
                ScriptInfo.GetWorkerEvent(ce.iIndex, ref gWorkEvent);
                WorkerMain.WokerEventTimeOut(gWorkEvent.iEventID, ce.iIndex);
                break;
            default:
                Debug.LogError(ce.et);
                break;
        }
        CMD_G_Event cMD_G_Event = new CMD_G_Event();
        cMD_G_Event.dwUserID = PlayerInfo.m_dwGameID;
        cMD_G_Event.iIndex = ce.iIndex;
        cMD_G_Event.et =(ENUM_EventType)ce.et;
        m_EventList.Remove(cMD_G_Event);
    }
    /// <summary>
    /// Handles a newly happened event. A type and index already in m_EventList is logged and
    /// ignored, so a repeated push does not spawn a second marker.
    /// </summary>
    void RcvHappen(byte[] bData)
    {

        CMD_G_Event ce = Converter.Bytes2Struct<CMD_G_Event>(bData);
        if (m_EventList.Contains(ce))
        {
            Debug.LogError("error event index = " + ce.iIndex + "type = " + ce.et);
            return;
        }
        // The event is recorded before dispatch, so it stays listed even when its building is not
        // found.
        m_EventList.Add(ce);
        switch (ce.et)
        {
            case ENUM_EventType.EVENT_BUILDING:
                G_BuildingEventProbability gBuildingEvent = new G_BuildingEventProbability();
                ScriptInfo.GetBuildingEvent(ce.iIndex, ref gBuildingEvent);
                BuildingDataInfo building = BuildingManager.GetBuildingData(gBuildingEvent.iBuildID);
                if (building != null)
                {
                    building.SetBuildingEvent(gBuildingEvent.iEventID,ce.iIndex);
                    // Refreshes the upgrade panel so it shows the new building event.
                    MasterWnd.UpdateDisplay<BuildingUpgradePanel>(null);
                }
                break;
            case ENUM_EventType.EVENT_FIGHT:
                break;
            case ENUM_EventType.EVENT_PET:
                G_NormalEventProbability gPetEvent = new G_NormalEventProbability();
                ScriptInfo.GetPetEvent(ce.iIndex, ref gPetEvent);
                break;
            case ENUM_EventType.EVENT_TREASURE:
                G_NormalEventProbability gTreaEvent = new G_NormalEventProbability();
                ScriptInfo.GetTreasueEvent(ce.iIndex, ref gTreaEvent);
                Treasure.AddEventIndex(ce.iIndex);
                Treasure.CreateTreasure(gTreaEvent.iEventID,ce.iIndex);
                break;
            case ENUM_EventType.EVENT_WORKER:
                // A worker event passes the whole message to WorkerMain instead of a looked-up
                // event id.
                WorkerMain.WorkerEventHappen(ce);
                break;
            default:
                Debug.LogError(ce.et);
                break;
        }
    }
    /// <summary>
    /// Rebuilds the list from the full set of active events sent on entering the environment. The
    /// list is cleared first, so a null decode leaves it empty. Each event is applied as in
    /// RcvHappen, without the panel refresh, and then added.
    /// </summary>
    void RevLoginInfo(byte[] bData )
    {
        m_EventList.Clear();
        CMD_G_Event[] cMD_G_EventList = Converter.Bytes2Structs<CMD_G_Event>(bData,0);
        if (cMD_G_EventList == null)
        {
            Debug.LogError("eventsMsg == null");
            return;
        }
        foreach (CMD_G_Event ce in cMD_G_EventList)
        {
            Debug.Log(ce.et+":index = "+ce.iIndex);
            switch (ce.et)
            {
                case ENUM_EventType.EVENT_BUILDING:
                    G_BuildingEventProbability gBuildingEvent = new G_BuildingEventProbability();
                    ScriptInfo.GetBuildingEvent(ce.iIndex, ref gBuildingEvent);
                    BuildingDataInfo building = BuildingManager.GetBuildingData(gBuildingEvent.iBuildID);
                    if (building != null)
                    {
                        building.SetBuildingEvent(gBuildingEvent.iEventID,ce.iIndex);
                    }
                    break;
                case ENUM_EventType.EVENT_FIGHT:
                    break;
                case ENUM_EventType.EVENT_PET:
                    G_NormalEventProbability gPetEvent = new G_NormalEventProbability();
                    ScriptInfo.GetPetEvent(ce.iIndex, ref gPetEvent);
                    break;
                case ENUM_EventType.EVENT_TREASURE:
                    G_NormalEventProbability gTreaEvent = new G_NormalEventProbability();
                    ScriptInfo.GetTreasueEvent(ce.iIndex, ref gTreaEvent);
                    Treasure.AddEventIndex(ce.iIndex);
                    Treasure.CreateTreasure(gTreaEvent.iEventID, ce.iIndex);
                    break;
                case ENUM_EventType.EVENT_WORKER:
                    G_NormalEventProbability gWorkEvent = new G_NormalEventProbability();
                    ScriptInfo.GetWorkerEvent(ce.iIndex, ref gWorkEvent);
                    WorkerMain.WorkerEventHappen(ce);
                    break;
                default:
                    Debug.LogError(ce.et);
                    break;
            }
            m_EventList.Add(ce);
        }

    }



    /// <summary>
    /// Routes by main id, then by sub id. Under MAIN_G_EVENT_CITY an unknown sub id only logs;
    /// under MAIN_G_ENTER_ENV only SUB_G_EVENTS is handled and other sub ids are ignored.
    /// </summary>
    public override void HandleNetMsg(CMD_Net_Mes netData)
    {
      
        switch ((CMD_GAME)netData.dwMainID)
        {
            case CMD_GAME.MAIN_G_EVENT_CITY:
                {
                    switch ((CMD_GAME)netData.dwSubID)
                    {
                        case CMD_GAME.SUB_G_AWARD_EVENT:
                            RevAward(netData.byteData);
                            break;
                        case CMD_GAME.SUB_G_TIMEOUT_EVENT:
                            RecTimeOut(netData.byteData);
                            break;
                        case CMD_GAME.SUB_G_EVENT:
                            RcvHappen(netData.byteData);
                            break;
                        default:
                            Debug.Log("err");
                            break;
                    }
                }
                break;
            case CMD_GAME.MAIN_G_ENTER_ENV:
                {
                    Debug.Log("Recive event" + (CMD_GAME)netData.dwSubID);
                    switch ((CMD_GAME)netData.dwSubID)
                    {
                        case CMD_GAME.SUB_G_EVENTS:
                               RevLoginInfo(netData.byteData);
                            break;
                        
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Subscribes exactly the four main and sub id pairs that HandleNetMsg dispatches, so a new
    /// message needs an entry in both places.
    /// </summary>
    void RegisterMsg()
    {
        RegisterNetEvent(CMD_GAME.MAIN_G_EVENT_CITY,
            CMD_GAME.SUB_G_EVENT);
        RegisterNetEvent(CMD_GAME.MAIN_G_EVENT_CITY,
            CMD_GAME.SUB_G_TIMEOUT_EVENT);
        RegisterNetEvent(CMD_GAME.MAIN_G_EVENT_CITY,
            CMD_GAME.SUB_G_AWARD_EVENT);
        RegisterNetEvent(CMD_GAME.MAIN_G_ENTER_ENV,
            CMD_GAME.SUB_G_EVENTS);
    }
    /// <summary>
    /// Replaces, rather than adds to, the master's food, gold, civilization count and grade xp with
    /// the values in the award message.
    /// </summary>
    void UpdateMasterInfo(CMD_G_AwardEvent awardEvent)
    {
        CMD_G_MasterData gMaster = TownMain.GetMasterInfo();

        gMaster.iFood = awardEvent.iFood;
        gMaster.iGold = awardEvent.iGold;
        gMaster.iCiviliNum = awardEvent.iCiviliNum;

        gMaster.iGradeXp = awardEvent.iXp;

        TownMain.SetMasterInfo(gMaster, false);
    }

    public static void SendApplyEventAward(int iIndex, int awardID, int iEventTpe)
    {
        // When this returns 0, no request is sent and a toast shows the error instead, so no
        // RevAward follows.
        if (MasterItem.SearchEmptySlot(100) != 0)   //通过索引取得，根据玩家返回的背包上限判断空格子数是否至少有一个
        {
            Debug.Log("send :" + CMD_GAME.MAIN_G_EVENT_CITY);
            CMD_G_ApplyAwardEvent cMD_G_ApplyAwardEvent = new CMD_G_ApplyAwardEvent();
            cMD_G_ApplyAwardEvent.iAwardID = awardID;
            cMD_G_ApplyAwardEvent.iIndex = iIndex;
            cMD_G_ApplyAwardEvent.et = (ENUM_EventType)iEventTpe;
            cMD_G_ApplyAwardEvent.dwUserID = PlayerInfo.m_dwGameID;
            byte[] strm = Converter.Struct2Bytes<CMD_G_ApplyAwardEvent>(cMD_G_ApplyAwardEvent);
            HandleGameNetMessage.SendNetData(strm, CMD_GAME.MAIN_G_EVENT_CITY, CMD_GAME.SUB_G_APPLY_AWARD_EVENT);
            Debug.Log("Send " + iIndex + (ENUM_EventType)iEventTpe);
        }
        else
        {
            Toast.Show(UILabelEx.Get(GSTR.dictErrorInfo[4]),null,"DynamicPrefabs/UIToast/Toast");
        }
    }
    /// <summary>
    /// Task-guide handler that moves the view to the object tied to a task's event. Outside the
    /// Town level it sets the guide flag and loads Town, then returns without looking for anything.
    /// </summary>
    void RegisterTaskEvent(E_TaskMsgType eTaskType, object taskInfo)
    {
        if (Loading.NextLevelName != "Town")
        {
            TaskListPanel.m_bHasGuide = true;
            Loading.LoadLevel("Town");
            return;
        }
        // taskInfo must be a LocalTaskCity; any other object throws an InvalidCastException here.
        LocalTaskCity taskMap = (LocalTaskCity)taskInfo;

        GameObject go = null;
        // An iType of -1 only warns; 0 and other negative values fall through to the log at the
        // end.
        if (taskMap.iType == -1)
        {
            Debug.LogWarning("hard to find !");
            return;
        }
        else if(taskMap.iType>0)
        {
            // Owners are searched in a fixed order (treasure, worker, building, then battle event)
            // and the first match wins, so an id shared by two kinds resolves to the earlier one.
            Treasure treasure = Treasure.GetEventTreasure(taskMap.iType);
            if(treasure!=null)
            {
                go=treasure.gameObject;
            }
            if (go == null)
            {
                Worker worker = WorkerMain.GetEventWorker(taskMap.iType);
                if (worker != null)
                {
                    go = worker.gameObject;
                }
            }
            if (go == null)
            {
                BuildingModel buildingModel = BuildingManager.GetEventBuilding(taskMap.iType);
                if (buildingModel != null)
                {
                    go = buildingModel.gameObject;
                }
            }
            if (go == null)
            {
                BattleEventUnit battleEventUnit = BattleEventManager.GetEventEvent(taskMap.iType);
                if (battleEventUnit != null)
                {
                    go = battleEventUnit.gameObject;
                }
            }
            if (go != null)
            {
                // GuildTaskEvent runs as the callback once the object has been moved to the
                // center.
                ScenceMoveScript.MoveChildeToCenter(go, GuildTaskEvent);
            }
            else
            {
                MessageBox.Show(MessageBox.MB.OK, "没有该类战斗事件");
                return;
            }
        }
        else
        {
            Debug.Log("no building type = "+taskMap.iType);
        }
    }

    /// <summary>
    /// Replaces any existing guide arrows with one arrow on the object just centered, found by its
    /// hierarchy path and waiting for its OnClick.
    /// </summary>
    void GuildTaskEvent()
    {
        GuideArrow.Clear();

        GuideArrow.Insert(
            GuideStatus.Success,
            NGUITools.GetHierarchy(ScenceMoveScript.m_curGameObject),
            "OnClick", 6,
            180,
            GuideMark.ArrowLayout.Hori
            );

        GuideArrow.Launch(0);
    }


    public static void ClearEventData()
    {
        m_EventList.Clear();
    }

}
