/*
 * Drives one town worker through a two-level state machine (main job plus sub-step) kept in a
 * private WorkerInfo. Arriving at a destination triggers MoveEnd, which advances the sub-step:
 * first a short adjust move to the building's product position, then the work or event animation.
 * Clicks, event choices and timeouts change the same state from outside. Workers are created
 * asynchronously: a prefab loads under City/CityEvent, and Ready registers it in
 * WorkerMain.m_createdWorker. When a job finishes, CompleteWork takes the next queued task or
 * saved event from WorkerMain, sends the worker home, or falls back to idle AI; arriving home
 * destroys the worker and unregisters it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ProtoBuf;
using System.Reflection;
using UnityEngine;


public class Worker : CityObject
{
    //工人类型服务器不知道，进入小镇的时候生成
    public const int WORKER_TASK_LEVEL_FLAG = 10;

    /// <summary>
    /// Each of these values is passed as the second argument of ChangeAnimation alongside its
    /// matching animation name; the lazy value goes with the event animation.
    /// </summary>
    public int        m_iLazyFBS      = 10;     //懒惰；

    public int        m_iKaizaoFBS    = 10;
    public int        m_iDigFBS       = 10;     //挖掘过程
    public int        m_iCutFBS       = 10;     //砍树过程
    public int        m_iBuildFBS     = 10;     //制造过程

    /// <summary>
    /// Shown only while the build animation plays; StopWork and Init hide it.
    /// </summary>
    public GameObject m_effectAir;
    public string     m_strKaizao     = string.Empty;
    public string     m_strDig        = string.Empty;
    public string     m_strCut        = string.Empty;

    public string     m_strBuild      = string.Empty;

    public HeadState  m_headState;

    /// <summary>
    /// Holds the whole job/event state. Init, StopWork, GetAward and CancelEvent each reset parts
    /// of it.
    /// </summary>
    private WorkerInfo            m_workerInfo = new WorkerInfo();

    /// <summary>
    /// RecvEvent looks up the event animation here by event ID; only 101, 102 and 103 have entries.
    /// </summary>
    public static XMap<int, string> m_eventAndAnimation = new XMap<int, string>()
    {
        {101,"ro_hungry"},
        {102,"ro_sleep_zhengmian"},
        {103,"ro_hungry"}
    };

    /// <summary>
    /// Runs when a move finishes. GoToDestination also calls it directly after placing the worker
    /// instantly, so each branch must also handle arriving in eAdjust without a prior eRun.
    /// </summary>
    protected override void MoveEnd()
    {
        switch (m_workerInfo.mainState)
        {
            case E_WorkerMainState.eNoJob:
                BaseAI();
                break;

            case E_WorkerMainState.eCreateBuild:
                LogicCreateBuild();
                break;

            case E_WorkerMainState.eEvent:
                // The event icon name doubles as the animation name while the worker waits to be
                // clicked.
                m_workerInfo.subState = E_WorkerSubState.eNon;
                ChangeAnimation(m_workerInfo.strEventIcon, m_iLazyFBS);
                break;

            case E_WorkerMainState.eProductOre:
                // Production is a two-arrival sequence: arriving in eRun starts a short adjust
                // move to m_productPosition, and arriving in eAdjust starts the work animation in
                // eProduct.
                switch(m_workerInfo.subState)
                {
                    case E_WorkerSubState.eRun:
                        m_workerInfo.subState = E_WorkerSubState.eAdjust;
                        BaseAdjustMove(m_workerInfo.building.m_productPosition);
                        break;
                    case E_WorkerSubState.eAdjust:
                        m_workerInfo.subState = E_WorkerSubState.eProduct;
                        ChangeAnimation(m_strKaizao, m_iKaizaoFBS);
                        break;
                    default:
                        Debug.LogError(m_workerInfo.subState);
                        break;
                }
                break;
            case E_WorkerMainState.eProductStone:
                switch (m_workerInfo.subState)
                {
                    case E_WorkerSubState.eRun:
                        m_workerInfo.subState = E_WorkerSubState.eAdjust;
                        BaseAdjustMove(m_workerInfo.building.m_productPosition);
                        break;
                    case E_WorkerSubState.eAdjust:
                        m_workerInfo.subState = E_WorkerSubState.eProduct;
                        ChangeAnimation(m_strDig, m_iDigFBS);
                        break;
                    default:
                        Debug.LogError(m_workerInfo.subState);
                        break;
                }
                break;
            // Wood production and pet training share the cut animation.
            case E_WorkerMainState.eProductWood:
            case E_WorkerMainState.eTrainPet:
                switch (m_workerInfo.subState)
                {
                    case E_WorkerSubState.eRun:
                        m_workerInfo.subState = E_WorkerSubState.eAdjust;
                        BaseAdjustMove(m_workerInfo.building.m_productPosition);
                        break;
                    case E_WorkerSubState.eAdjust:
                        m_workerInfo.subState = E_WorkerSubState.eProduct;
                        ChangeAnimation(m_strCut, m_iCutFBS);
                        break;
                    default:
                        Debug.LogError("err");
                        break;
                }
                break;

            // The worker reaches the camp cell chosen in BackHome, then is destroyed and dropped
            // from the created-worker list.
            case E_WorkerMainState.eBackHome:
                Destroy(gameObject);
                WorkerMain.m_createdWorker.Remove(this);
                break;
            // Red-bag workers keep wandering to random cells until their request is handled.
            case E_WorkerMainState.eRedBag:
                RunToRandID();
                break;
            default:
                Debug.LogError("err");
                break;
        }
    }

    /// <summary>
    /// Static, so it holds only the most recently clicked worker in a visited town.
    /// </summary>
    public static GameObject mCurrKidnapFarmer;

    void OnClick()
    {
        // In a spiteful visit, clicking a worker asks the server to kidnap it from the visited
        // player. The destination user ID comes from the stored enter-town success data, and the
        // request type is 2.
        if (BuildingManager.GetTownType() == BuildingManager.TownType.SpiteVisit)
        {
            mCurrKidnapFarmer = this.gameObject;
            CMD_G_EnterTown_Others_Suc data = (CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[(int)PlayerData.GlobalDataType.EnterOtherSuc];
            CMD_G_SeekKidnapApply d = new CMD_G_SeekKidnapApply();
            d.dwUserID = TownMain.GetMasterInfo().dwUserID;
            d.dwDstUserID = data.dwUserID;
            d.iType = 2;
            byte[] bt = Converter.Struct2Bytes<CMD_G_SeekKidnapApply>(d);
            HandleGameNetMessage.SendNetData(bt, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_KIDNAP_APPLY);

            VisitNetMsg.SetBattleHeadInfo(data.cUserName, data.iLevel, data.iOccupation, false);
        }
        else if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
        {
            switch (m_workerInfo.mainState)
            {
                // Idle workers only show a toast and run to a random cell.
                case E_WorkerMainState.eNoJob:
                    Toast.Show(UILabelEx.Get("又想抓我干苦力，快逃啊！"), null,
							"DynamicPrefabs/UIToast/Toast");
                    RunToRandID();
                    break;
                case E_WorkerMainState.eProductStone:
                case E_WorkerMainState.eProductFood:
                case E_WorkerMainState.eProductWood:
                case E_WorkerMainState.eProductOre:
                case E_WorkerMainState.eCreateBuild:
                    // While working, the click is forwarded to the building being worked on.
                    m_workerInfo.building.OnClick();
                    break;
                case E_WorkerMainState.eEvent:
                    G_Event  workEvent = new G_Event();
                    ScriptInfo.GetEvent(m_workerInfo.iEventID, ref workEvent);

                    // The event's byte buffers are decoded as UTF-8, and trailing NUL padding is
                    // trimmed.
                    string strDialog = System.Text.Encoding.UTF8.GetString(workEvent.cDialog).TrimEnd('\0');
                    string strText1  = System.Text.Encoding.UTF8.GetString(workEvent.cChoice1).TrimEnd('\0');
                    string strText2  = System.Text.Encoding.UTF8.GetString(workEvent.cChoice2).TrimEnd('\0');
                    // With no dialog text, the award is requested at once with the current award
                    // ID, which RecvEvent set to 0. Otherwise the player picks a choice first.
                    if (strDialog == string.Empty)
                    {
                        EventNetMsg.SendApplyEventAward(m_workerInfo.iEventIndex, m_workerInfo.iAwardID, 2);
                        m_workerInfo.subState = E_WorkerSubState.eApllying;
                    }
                    else
                    {
                        // The dialog buttons call SelectButtonA and SelectButtonB on this object
                        // by name.
                        SelectBox.CreateEventQ("隐士", strDialog, strText1, strText2,
                            gameObject, "SelectButtonA",
                            gameObject, "SelectButtonB");
                    }

                    GuidePrompt.RefreshPrompt("工人事件", this);
                    break;

                case E_WorkerMainState.eRedBag:
                    // A request is already pending or done, so a repeat click only shows a toast.
                    if ((m_workerInfo.subState == E_WorkerSubState.eApllyed) ||
                       (m_workerInfo.subState == E_WorkerSubState.eApllying))
                    {
						Toast.Show(UILabelEx.Get("点你妹啊，加班费已经被你扣了！"), null,
					"DynamicPrefabs/UIToast/Toast");
                    }
                    else
                    {
                        ActivitiesData data = ActivitiesData.GetFirstDataByType(32);
                        // The sub-step moves to eApllying only when the type-32 activity request
                        // was actually sent.
                        if (ActivitiesNetMsg.SendActiveRequest(data))
                        {
                            m_workerInfo.subState = E_WorkerSubState.eApllying;
                        }
                    }
                    break;
                default:
                    Debug.LogError("error worker status :" + m_workerInfo.mainState);
                    break;
            }
        }
    }

    /// <summary>
    /// Looks up the reward for the current event and chosen award ID and spawns the items at the
    /// worker. Float amounts are cast to int, which truncates; for example 2.9 food gives 2. It
    /// then clears the event fields and returns to idle through BaseAI.
    /// </summary>
    private void GetAward()
    {
        G_EventAward award = new G_EventAward();
        ScriptInfo.GetEventAward(m_workerInfo.iEventID, m_workerInfo.iAwardID, ref award);

        AwardItemsInfo item = new AwardItemsInfo();
        item.iCivi      = award.iCivi   ;
        item.iFood      = (int)award.fFood;
        item.iGold      = (int)award.fGold;
        item.iProp1     = award.iProp1;
        item.iPropNum1  = award.iPropNum1 ;
        item.iProp2     = award.iProp2    ;
        item.iPropNum2  = award.iPropNum2 ;
        item.iXp        = (int)award.fXp    ;
        
        AwardItem.CreateManyAwardItems(transform.localPosition, item);
        
        m_workerInfo.iEventID   = 0;
        m_workerInfo.iAwardID   = 0;
        m_workerInfo.iEventIndex= 0;
        m_workerInfo.mainState  = E_WorkerMainState.eNoJob;
        m_workerInfo.subState   = E_WorkerSubState.eNon;
        m_headState.SetHeadState(string.Empty);
        m_workerInfo.strEventIcon   = string.Empty;

        BaseAI();
    }

    /// <summary>
    /// RandEmptyBoxID returns -1 when no cell is free; in that case an error is logged and no
    /// worker is created.
    /// </summary>
    public static void CreateWorker(E_WorkerType eWorkerType, AssetBundleLoader.DelegateAdded onFinish = null)
    {
        int iMapID = CityMap.RandEmptyBoxID();
        if (iMapID == -1)
        {
            Debug.LogError("err");
            return;
        }
        CreateWorker(eWorkerType, iMapID, onFinish);
    }

    /// <summary>
    /// Load callback from AssetBundleLoader. It receives the boxed Param passed in CreateWorker,
    /// places the worker on its cell, registers it, and then initializes it.
    /// </summary>
    void Ready(object param)
    {
        Param p = (Param)param;

        Transform trans     = transform;
        trans.localScale    = Vector3.one;
        trans.localPosition = CityMap.GetPositon(p.iMapID);
        name = "Worker";

        WorkerMain.m_createdWorker.Add(this);

        Init(p.iMapID, p.eWorkerType);
    }

    /// <summary>
    /// Carries the map cell and worker type through the asynchronous prefab load.
    /// </summary>
    private struct Param
    {
        public int iMapID;
        public E_WorkerType eWorkerType;
    }

    public static void CreateWorker(E_WorkerType eWorkerType, int iMapID, AssetBundleLoader.DelegateAdded onFinish)
    {
        // If City/CityEvent is missing, the method returns without starting a load.
        GameObject cityEvent = GameObject.Find("City/CityEvent");
        if (cityEvent == null)
        {
            return;
        }

        Param param = new Param();
        param.eWorkerType = eWorkerType;
        param.iMapID      = iMapID;

        AssetBundleLoader.AddChild(cityEvent, "DynamicPrefabs/CityUnit/WorkerModel", param, onFinish);
    }

	/// <summary>
	/// Order of preference after finishing: go home if enough workers are already free, else resume
	/// a queued task, else a saved event, else idle AI. StopWork runs first, so every branch starts
	/// from eNoJob.
	/// </summary>
	public void CompleteWork()
    {
        StopWork();

        if (WorkerMain.iFreeWorkerCount >= WORKER_TASK_LEVEL_FLAG)
        {
            BackHome();
        }
        else
        {
            WorkerTaskNode taskNode = WorkerMain.GetAndDeleteWorkTask();
            // A building ID of 0 means no building, and GoToBuilding then picks a random empty
            // cell. A nonzero ID whose building data no longer exists drops the task and falls
            // through to saved events.
            if (taskNode.eState != E_WorkerMainState.eNoJob)
            {
                BuildingDataInfo itemBuildingData = BuildingManager.GetBuildingData(taskNode.iBuildingID);
                if (itemBuildingData != null || taskNode.iBuildingID == 0)
                {
                    GoToBuilding((itemBuildingData == null) ? null : itemBuildingData.buildingModel, taskNode.eState, E_GoToWorkType.eNomal);
                    return;
                }
            }

            // Zero means no saved event. The saved value is resolved through the worker-event
            // table to the event ID, and both values are passed to RecvEvent.
            int eventID = WorkerMain.GetAndDeleteSavedEvent();
            if (eventID != 0)
            {
                G_NormalEventProbability workEvent = new G_NormalEventProbability();
                ScriptInfo.GetWorkerEvent(eventID, ref workEvent);

                RecvEvent(workEvent.iEventID, eventID);
                return;
            }

            BaseAI();
        }
    }

	/// <summary>
	/// Puts the interrupted job back in WorkerMain's queue so CompleteWork can hand it out later.
	/// </summary>
	private void BreakWork()
	{
		WorkerTaskNode taskNode = StopWork();

		WorkerMain.SaveWorkTask(taskNode);
	}

	/// <summary>
	/// Snapshots the current job (building ID 0 when none) before resetting the worker to eNoJob.
	/// It hides the effect and head icon and returns the snapshot.
	/// </summary>
	public WorkerTaskNode StopWork()
	{
		WorkerTaskNode taskNode = new WorkerTaskNode();
		taskNode.iBuildingID	= m_workerInfo.building == null ? 0 : (int)m_workerInfo.building.m_iBuildingID;
		taskNode.eType			= E_GoToWorkType.eNomal;
		taskNode.eState			= m_workerInfo.mainState;

        m_effectAir.SetActive(false);
        m_workerInfo.strEventIcon = string.Empty;
        m_headState.SetHeadState(string.Empty);
		m_workerInfo.mainState	= E_WorkerMainState.eNoJob;
		m_workerInfo.subState   = E_WorkerSubState.eNon;
		m_workerInfo.building = null;

		return taskNode;
	}

	/// <summary>
	/// Events only apply in the player's own town. The head icon is made clickable and calls
	/// OnClick, movement stops, and the mapped animation plays.
	/// </summary>
	public void RecvEvent(int iEventID, int iEventIndex)
    {
        if (BuildingManager.GetTownType() == BuildingManager.TownType.Own)
        {
            m_workerInfo.mainState = E_WorkerMainState.eEvent;
            m_workerInfo.iAwardID = 0;
            m_workerInfo.iEventIndex = iEventIndex;
            m_workerInfo.iEventID = iEventID;
            G_Event workEvent = new G_Event();
            ScriptInfo.GetEvent(iEventID, ref workEvent);
            // Icon bytes are decoded as UTF-8 and then trimmed by RealTrim; the head state
            // prefixes the result with "icon_".
            m_workerInfo.strEventIcon = System.Text.Encoding.UTF8.GetString(workEvent.cIcon);
            Converter.RealTrim(ref m_workerInfo.strEventIcon);
            
            m_headState.SetHeadState("icon_" + m_workerInfo.strEventIcon, true, gameObject, "OnClick");

            StopMove();

            ChangeAnimation(m_eventAndAnimation[iEventID], 4);

            GuidePrompt.PromptWorkerEvent(this);
        }
    }

    /// <summary>
    /// A normal move runs to the cell and lets MoveEnd advance on arrival. Any other type teleports
    /// the worker to the cell, sets eAdjust, and calls MoveEnd immediately, so the work animation
    /// starts without the adjust move.
    /// </summary>
    public void GoToDestination(int iMapID, E_WorkerMainState eState, E_GoToWorkType type = E_GoToWorkType.eNomal)
    {
        m_workerInfo.mainState = eState;
        if (type == E_GoToWorkType.eNomal)
        {
            m_workerInfo.subState = E_WorkerSubState.eRun;
            RunTo(iMapID);
        }
        else
        {
            m_workerInfo.subState = E_WorkerSubState.eAdjust;
            StopMove();
            m_iCurMapID = iMapID;
            ChangeDestination(iMapID);
            transform.localPosition = CityMap.AdjustZ(CityMap.GetPositon(iMapID));

            MoveEnd();
        }
    }

    /// <summary>
    /// A null building sends the worker to a random empty cell and leaves the stored building
    /// unchanged. A building of type 1 is accepted only for eCreateBuild; otherwise the call
    /// returns without changing anything.
    /// </summary>
    public void GoToBuilding(BuildingModel building, E_WorkerMainState eState, E_GoToWorkType type = E_GoToWorkType.eNomal)
    {
        int iMapID = 0;
        if (building == null)
        {
            iMapID = CityMap.RandEmptyBoxID();
        }
        else
        {
            if (building.buildingData.iBuildingType == 1 && eState != E_WorkerMainState.eCreateBuild)
            {
                return;
            }
            m_workerInfo.building = building;

            iMapID = building.m_iMapID;

        }
        GoToDestination(iMapID, eState, type);
    }

    /// <summary>
    /// Runs once after the prefab loads: base initialization on the cell, cleared job and event
    /// fields, hidden effect and icon, then idle AI.
    /// </summary>
    private void Init(int mapID, E_WorkerType eWorkerType)
    {
        Init(mapID);
        m_workerInfo.building       = null;
        m_workerInfo.iEventID       = 0;
        m_workerInfo.iEventIndex    = 0;
        m_workerInfo.iAwardID       = 0;
        m_workerInfo.mainState      = E_WorkerMainState.eNoJob;
        m_workerInfo.subState       = E_WorkerSubState.eNon;
        m_workerInfo.eWorkerType    = eWorkerType;

        m_effectAir.SetActive(false);
        m_headState.SetHeadState(string.Empty);
        BaseAI();
    }

    /// <summary>
    /// Building alternates between eAdjust and eCreateBuild. Each build animation plays a random 2,
    /// 3 or 4 times (Range excludes the maximum), and when it ends the worker steps to the next
    /// spot around the product position and plays again.
    /// </summary>
    private void LogicCreateBuild()
    {
        switch (m_workerInfo.subState)
        {
            case E_WorkerSubState.eRun:
                m_workerInfo.subState = E_WorkerSubState.eAdjust;
                BaseAdjustMove(m_workerInfo.building.m_productPosition);
                break;
            case E_WorkerSubState.eAdjust:
                m_workerInfo.subState = E_WorkerSubState.eCreateBuild;
                int i = UnityEngine.Random.Range(2, 5);
                ChangeAnimation(m_strBuild, m_iBuildFBS, i);
                m_effectAir.SetActive(true);
				AudioMain.PlaySoundAudio( AudioMain.AUDIO_NAME_BUILD, AudioMain.STYLE.NotOver );
                break;
            case E_WorkerSubState.eCreateBuild:
                m_workerInfo.subState = E_WorkerSubState.eAdjust;
                Vector3 pos = new Vector3();
                // iLocalID cycles 0,1,2,3,4 back to 0, giving offsets 0, 1, 2, -1, -2. Offset 2,
                // for example, places the worker 20 units right of and 2 units below the product
                // position. Any other iLocalID leaves the offset at 0 and does not advance.
                int iOffset = 0;
                if (m_workerInfo.iLocalID == 0)
                {
                    m_workerInfo.iLocalID++;
                    iOffset = 0;
                }
                else if (m_workerInfo.iLocalID == 1)
                {
                    m_workerInfo.iLocalID++;
                    iOffset = 1;
                }
                else if (m_workerInfo.iLocalID == 2)
                {
                    m_workerInfo.iLocalID++;
                    iOffset = 2;
                }
                else if (m_workerInfo.iLocalID == 3)
                {
                    m_workerInfo.iLocalID++;
                    iOffset = -1;
                }
                else if (m_workerInfo.iLocalID == 4)
                {
                    m_workerInfo.iLocalID = 0;
                    iOffset = -2;
                }
                pos.x = m_workerInfo.building.m_productPosition.x + WORKER_TASK_LEVEL_FLAG * iOffset;
                pos.y = m_workerInfo.building.m_productPosition.y - 1 * iOffset;
                BaseAdjustMove(pos);
                m_effectAir.SetActive(false);
                break;
            default:
                Debug.LogError("err");
                break;
        }
    }

    public E_WorkerMainState mainState
    {
        get
        {
            return m_workerInfo.mainState;
        }
    }

    public int iEventID
    {
        get
        {
            return m_workerInfo.iEventID;
        }
    }

    public E_WorkerSubState subState
    {
        get
        {
            return m_workerInfo.subState;
        }
        set
        {
            m_workerInfo.subState = value;
        }
    }

    public int iCurMapID
    {
        get
        {
            return m_iCurMapID;
        }
    }

    /// <summary>
    /// Returns 0 when no building is assigned, matching the convention StopWork uses.
    /// </summary>
    public int iBuildingID
    {
        get
        {
            int result = 0;
            if (m_workerInfo.building != null)
            {
                result = (int)m_workerInfo.building.m_iBuildingID;
            }
            return result;
        }
    }

    /// <summary>
    /// Same "icon_" prefix that RecvEvent uses for the head state.
    /// </summary>
    public string strEventIcon
    {
        get
        {
            return "icon_" + m_workerInfo.strEventIcon;
        }
    }

    /// <summary>
    /// The two dialog buttons send choice index 0 or 1 as the award ID; the reward itself is
    /// spawned later by GetAward.
    /// </summary>
    void SelectButtonA()
    {
        m_workerInfo.subState   = E_WorkerSubState.eApllying;
        m_workerInfo.iAwardID   = 0;

        EventNetMsg.SendApplyEventAward(m_workerInfo.iEventIndex, m_workerInfo.iAwardID, 2);
    }

    void SelectButtonB()
    {
        m_workerInfo.subState   = E_WorkerSubState.eApllying;
        m_workerInfo.iAwardID   = 1;

        EventNetMsg.SendApplyEventAward(m_workerInfo.iEventIndex, m_workerInfo.iAwardID, 2);
    }

    /// <summary>
    /// GetAward leaves the worker in eNoJob and starts idle AI; the sub-step is then overwritten
    /// with eHavesting.
    /// </summary>
    public void StartHavest()
    {
        m_headState.SetHeadState(string.Empty);
        GetAward();
        m_workerInfo.subState = E_WorkerSubState.eHavesting;
    }

    /// <summary>
    /// Clears the event and pauses the worker through Stay(2). It returns the event ID so
    /// BreakEvent can save it.
    /// </summary>
    private int CancelEvent()
	{
		int iEvntID				= m_workerInfo.iEventID;
		m_workerInfo.mainState	= E_WorkerMainState.eNoJob;
		m_workerInfo.subState   = E_WorkerSubState.eNon;
		m_workerInfo.iEventID	= 0;
		m_workerInfo.iEventIndex= 0;
        m_headState.SetHeadState(string.Empty);
        Stay(2);

		return iEvntID;
	}

	/// <summary>
	/// Saves the interrupted event in WorkerMain so CompleteWork can hand it out later.
	/// </summary>
	private void BreakEvent()
	{
		int iEvntID = CancelEvent();

		WorkerMain.SaveWorkerEvent(iEvntID);
	}

	/// <summary>
	/// A timed-out event is dropped without being saved, and the guide prompt is refreshed.
	/// </summary>
	public void EventTimeOut()
	{
		CancelEvent();
		GuidePrompt.RefreshPrompt("工人事件", this);
	}

    /// <summary>
    /// Interrupts whatever the worker is doing, saving the event or job for later, before sending
    /// it to the new building.
    /// </summary>
    public void CancelEventToWorker(BuildingModel building, E_WorkerMainState eState, E_GoToWorkType type = E_GoToWorkType.eNomal)
    {
		switch (m_workerInfo.mainState)
		{
			case E_WorkerMainState.eEvent:
                BreakEvent();
				break;

			case E_WorkerMainState.eProductStone:
			case E_WorkerMainState.eProductFood:
			case E_WorkerMainState.eProductWood:
			case E_WorkerMainState.eProductOre:
            case E_WorkerMainState.eTrainPet:
			case E_WorkerMainState.eCreateBuild:
                BreakWork();
				break;

			default:
				break;
		}

		GoToBuilding(building, eState, type);
    }

    /// <summary>
    /// The worker runs to a random camp cell; MoveEnd then destroys it on arrival.
    /// </summary>
    public void BackHome()
    {
        m_workerInfo.mainState = E_WorkerMainState.eBackHome;
        RunTo(WorkerMain.iRandCampMapID);
    }
}
