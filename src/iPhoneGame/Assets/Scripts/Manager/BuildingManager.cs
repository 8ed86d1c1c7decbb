/*
 * Keeps the client's table of town buildings in step with the game server and sends building
 * requests to it. As a Unity component it registers the building message pairs in Start, and
 * HandleNetMsg routes each main/sub command pair to a Rec method. That method decodes the bytes
 * into a struct, updates the matching BuildingDataInfo in the static map, writes the server's
 * resource totals back through TownMain.SetMasterInfo, and refreshes workers, windows and sound.
 * The static Send methods serialize a request struct and send it; their results arrive later as
 * messages. The building maps and town type are static, so every caller shares them.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingManager : GameMsgHandler
{
	/// <summary>
	/// Which town is on screen. Only Own makes m_UserBuildingDataList return m_buildingDataList;
	/// the other three values all select m_OtherBuildingDataList.
	/// </summary>
	public enum TownType
	{
		Own = 1,		//自己
		KindVisit = 2,	//玩家的邻居
		SpiteVisit = 3,	//玩家的仇敌
		OnlyLook = 4	//玩家只能预览
	}

	/// <summary>
	/// Product type handed to SetBuildingProduct when a production success message arrives in
	/// RecProductSuc.
	/// </summary>
	private int m_iApplyProductType;

	/// <summary>
	/// The player's own town, keyed by building ID, with BuildingDataInfo values stored as object,
	/// so every reader casts. Being static, it outlives a single component instance, but OnDestroy
	/// empties it.
	/// </summary>
	private static XMap<int, System.Object> m_buildingDataList = new XMap<int, object>();
	private static TownType m_TownType = TownType.Own;

	public static int MAX_CIVILI_GRADE = 3;
	/// <summary>
	/// -1 means not yet read. The first upgrade-info or production-info message copies iMaxWorker
	/// from the master info, and OnDestroy sets it back to -1 so the next instance reads it again.
	/// </summary>
	private static int m_iMaxWorker = -1;

	public static List<int> m_PlunderList = new List<int>();
	/// <summary>
	/// Buildings of a town that is not the player's own; read through m_UserBuildingDataList
	/// whenever the town type is not Own.
	/// </summary>
	public static XMap<int, System.Object> m_OtherBuildingDataList = new XMap<int, System.Object>();
	public static TownType GetTownType()
	{
		return m_TownType;
	}

	public static void SetTownType(TownType type)
	{
		m_TownType = type;
	}

	public static BuildingDataInfo GetBuildingData(int iBuildingID)
	{
		System.Object buildingObj;
		// Goes through m_UserBuildingDataList, so while another town is shown it reads
		// m_OtherBuildingDataList. Most other members here read m_buildingDataList directly,
		// whatever the town type.
		m_UserBuildingDataList.TryGetValue(iBuildingID, out buildingObj);
		return (BuildingDataInfo)buildingObj;
	}

	/// <summary>
	/// 返回全城数据
	/// </summary>
	public static XMap<int, System.Object> buildingDataList
	{
		get {return m_buildingDataList;}
	}

	/// <summary>
	/// 根据用户类型返回对应的数据
	/// </summary>
	public static XMap<int, System.Object> m_UserBuildingDataList
	{
		get 
		{
			// Checked on every access, so changing the town type with SetTownType redirects all
			// later reads at once.
			if(BuildingManager.m_TownType == TownType.Own)
			{
				return BuildingManager.m_buildingDataList;
			}

			return BuildingManager.m_OtherBuildingDataList;
		}
	}

	private void Start()
	{
		// No building message reaches HandleNetMsg before this registration runs.
		RegisterNetEvents();
	}

	void OnDestroy()
	{
		// Empties only the own-town map; m_OtherBuildingDataList keeps its entries. Because the
		// map is static, InitAllBuilding must fill it again before server building data can be
		// applied.
		m_buildingDataList.Clear();
		m_iMaxWorker = -1;

		UnregisterNetEventSelf();
	}

	/// <summary>
	/// Adding a new incoming message needs both a pair here and a case in the matching inner switch
	/// of HandleNetMsg.
	/// </summary>
	void RegisterNetEvents()
	{
		RegisterNetEvent(CMD_GAME.MAIN_G_ENTER_ENV,	CMD_GAME.SUB_G_BUILDING_INFO);
		RegisterNetEvent(CMD_GAME.MAIN_G_ENTER_ENV,	CMD_GAME.SUB_G_UPGRADING_BUILDING_INFO);
		RegisterNetEvent(CMD_GAME.MAIN_G_ENTER_ENV,	CMD_GAME.SUB_G_PRODUCTING_BUILDING_INFO);
		RegisterNetEvent(CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY,	CMD_GAME.SUB_G_APPLY_UPGRADE_BUILD_FAIL);
		RegisterNetEvent(CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY,	CMD_GAME.SUB_G_APPLY_UPGRADE_BUILD_SUC);
		RegisterNetEvent(CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY,	CMD_GAME.SUB_G_UPGRADE_BUILD_FINISH);
		RegisterNetEvent(CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY,    CMD_GAME.SUB_G_UPGRADE_SPEED_UP_FAIL);
		RegisterNetEvent(CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY,    CMD_GAME.SUB_G_UPGRADE_SPEED_UP_SUC);
		RegisterNetEvent(CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY,    CMD_GAME.SUB_G_UPGRADE_SPEED_UP_REQUEST);
		RegisterNetEvent(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY,	CMD_GAME.SUB_G_BUILDING_PRODUCT_FAIL);
		RegisterNetEvent(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY,	CMD_GAME.SUB_G_BUILDING_PRODUCT_SUC);
		RegisterNetEvent(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY,	CMD_GAME.SUB_G_BUILDING_PRODUCT_CAN_HARVEST);
		RegisterNetEvent(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY,	CMD_GAME.SUB_G_BUILDING_PRODUCT_FINISH);
		RegisterNetEvent(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY,   CMD_GAME.SUB_G_BUILDING_PRODUCT_SPEED_UP_FAIL);
		RegisterNetEvent(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY,   CMD_GAME.SUB_G_BUILDING_PRODUCT_SPEED_UP_SUC);
		RegisterNetEvent(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY,   CMD_GAME.SUB_G_BUILDING_PRODUCT_SPEED_UP_REQUEST);
		RegisterNetEvent(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY,   CMD_GAME.SUB_G_BUILDING_PRODUCT_GAIN_FAIL);
		RegisterNetEvent(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY,   CMD_GAME.SUB_G_CIVILUPGRADE_SUC);
		RegisterNetEvent(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY,	CMD_GAME.SUB_G_BUILDING_CAVE_PRODUCT_SUC);
		RegisterNetEvent(CMD_GAME.MAIN_G_BUILDING_EVENT_CITY,	CMD_GAME.SUB_G_BUILDING_CAVE_PRODUCT_FINISH);
	}

	public override void HandleNetMsg(CMD_Net_Mes netData)
	{
		// Two-level dispatch: first on the main command, then on the sub command. An unknown ID at
		// either level is logged as an error by casting it to CMD_GAME, and the message is
		// dropped.
		switch(netData.dwMainID)
		{
			case (uint)CMD_GAME.MAIN_G_ENTER_ENV:
			{
				switch(netData.dwSubID)
				{
					case (uint)CMD_GAME.SUB_G_BUILDING_INFO:			{RecBuildingInfo(netData.byteData);}		break;
					case (uint)CMD_GAME.SUB_G_UPGRADING_BUILDING_INFO:	{RecBuildingUpgradeInfo(netData.byteData);}	break;
					case (uint)CMD_GAME.SUB_G_PRODUCTING_BUILDING_INFO:	{RecBuildingProdutInfo(netData.byteData);	}	break;
					default:{Debug.LogError((CMD_GAME)netData.dwSubID);}break;
				}
			}	break;

			case (uint)CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY:
			{
				switch(netData.dwSubID)
				{
					case (uint)CMD_GAME.SUB_G_APPLY_UPGRADE_BUILD_FAIL:	{RecUpgradeFail(netData.byteData);}		break;
					case (uint)CMD_GAME.SUB_G_APPLY_UPGRADE_BUILD_SUC:	{RecUpgradeSuc(netData.byteData);}		break;
					case (uint)CMD_GAME.SUB_G_UPGRADE_BUILD_FINISH:		{RecUpgradeFinish(netData.byteData);}	break;
                    case (uint)CMD_GAME.SUB_G_UPGRADE_SPEED_UP_FAIL:	{RecUpgradeSpeedFail(netData.byteData);}break;
                    case (uint)CMD_GAME.SUB_G_UPGRADE_SPEED_UP_SUC:		{RecUpgradeSpeedSuc(netData.byteData);	}break;
                    case (uint)CMD_GAME.SUB_G_UPGRADE_SPEED_UP_REQUEST: {RecUpgradeSpeedNeed(netData.byteData);}break;
					default:{Debug.LogError((CMD_GAME)netData.dwSubID);}break;
				}
			}	break;

			case (uint)CMD_GAME.MAIN_G_BUILDING_EVENT_CITY:
			{
				switch(netData.dwSubID)
				{
					case (uint)CMD_GAME.SUB_G_BUILDING_PRODUCT_FAIL:		{RecProductFail(netData.byteData);			}break;
					case (uint)CMD_GAME.SUB_G_BUILDING_PRODUCT_SUC:			{RecProductSuc(netData.byteData);			}break;
					case (uint)CMD_GAME.SUB_G_BUILDING_PRODUCT_CAN_HARVEST:	{RecProductCanHarvest(netData.byteData);	}break;
					case (uint)CMD_GAME.SUB_G_BUILDING_PRODUCT_FINISH:		{RecProductFinish(netData.byteData);		}break;
					case (uint)CMD_GAME.SUB_G_BUILDING_CAVE_PRODUCT_FINISH:	{RecCaveProductFinish(netData.byteData);	}break;
                    case (uint)CMD_GAME.SUB_G_BUILDING_PRODUCT_SPEED_UP_FAIL: {RecProductSpeedFail(netData.byteData); } break;
                    case (uint)CMD_GAME.SUB_G_BUILDING_PRODUCT_SPEED_UP_SUC:   {RecProductSpeedSuc(netData.byteData); } break;
                    case (uint)CMD_GAME.SUB_G_BUILDING_PRODUCT_SPEED_UP_REQUEST: { RecProductSpeedNeed(netData.byteData); } break;
                    case (uint)CMD_GAME.SUB_G_BUILDING_PRODUCT_GAIN_FAIL: { RecProductGainFail(netData.byteData); } break;
                    case (uint)CMD_GAME.SUB_G_CIVILUPGRADE_SUC: { RecCiviUpgradeSuc(netData.byteData); } break;
					case (uint)CMD_GAME.SUB_G_BUILDING_CAVE_PRODUCT_SUC:	{RecCaveProductSuc(netData.byteData); } break;
					default:{Debug.LogError((CMD_GAME)netData.dwSubID);}break;
				}
			}	break;

			default:{Debug.LogError((CMD_GAME)netData.dwMainID);}break;
		}
	}

	public static BuildingModel GetEventBuilding(int iEventID)
	{
		// Linear scan of the own-town map only. Null entries are skipped, the model of the first
		// building whose iEventID matches is returned, and null is returned when none matches.
		foreach(BuildingDataInfo data in m_buildingDataList.Values)
		{
			if(data != null)
			{
				if(data.iEventID == iEventID)
				{
                    return data.buildingModel;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// 发送收获信息
	/// </summary>
	public static void SendHavestMsg(int iBuildingID)
	{
		// Changes no local state; the outcome arrives later as a separate server message.
		Debug.Log("buildingid = " + iBuildingID + " harvest");
		CMD_G_RequestHavest requestData = new CMD_G_RequestHavest();
		requestData.dwUserID = PlayerInfo.m_dwGameID;
		requestData.iBuildID = iBuildingID;

		byte[] sendData = Converter.Struct2Bytes(requestData);
		
		HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_BUILDING_EVENT_CITY, CMD_GAME.SUB_G_BUILDING_PRODUCT_APPLY_FINISH);
	}

	/// <summary>
	/// 升级建筑
	/// </summary>
	/// <param name="iBuildingID">I build ID.</param>
	public static void SendUpGradeMsg(int iBuildingID)
	{
		// Only sends the request. The building's time, workers and resources change in
		// RecUpgradeSuc, or a toast appears through RecUpgradeFail.
		Debug.Log("SEND = " + iBuildingID + " upgrade");
		CMD_G_UpgradeBuild requestData = new CMD_G_UpgradeBuild();
		requestData.dwUserID = PlayerInfo.m_dwGameID;
		requestData.iBuildID = iBuildingID;
		
		byte[] sendData = Converter.Struct2Bytes(requestData);
		
		HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY, CMD_GAME.SUB_G_APPLY_UPGRADE_BUILD);
	}

	/// <summary>
	/// 生产
	/// </summary>
	/// <param name="iBuildingID">I build ID.</param>
	public static void SendProductMsg(int iBuildingID, int iProductType)
	{
		// Unlike the other senders, this also records the chosen product type locally right after
		// sending, before the server confirms. It always indexes the own-town map, whatever the
		// town type.
		Debug.Log("SEND = " + iBuildingID + "product id = " + iProductType);
		CMD_G_Product requestData = new CMD_G_Product();
		requestData.dwUserID = PlayerInfo.m_dwGameID;
		requestData.iBID = iBuildingID;
		requestData.iType = iProductType;
		
		byte[] sendData = Converter.Struct2Bytes(requestData);
		
		HandleGameNetMessage.SendNetData(sendData,  CMD_GAME.MAIN_G_BUILDING_EVENT_CITY, CMD_GAME.SUB_G_BUILDING_PRODUCT);

		BuildingDataInfo buildingData = (BuildingDataInfo)BuildingManager.m_buildingDataList[iBuildingID];
		buildingData.SetProductType(iProductType);
	}

	public static void SendUpgradeSpeedMsg(int iBuildingID)
	{
		// Commits the upgrade speed-up. SendUpgradeSpeedInfoMsg sends the same struct under the
		// REQUEST sub-ID to ask for the cost. That cost comes back to RecUpgradeSpeedNeed, whose
		// confirm box leads here through SendUpgradeSpeed.
		Debug.Log("SEND = " + iBuildingID + "upgrade speed");
		CMD_G_UpgradeBuildSpeedUp requestData = new CMD_G_UpgradeBuildSpeedUp();
		requestData.dwUserID = PlayerInfo.m_dwGameID;
		requestData.iBuildID = iBuildingID;
		
		byte[] sendData = Converter.Struct2Bytes(requestData);
		
		HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY, CMD_GAME.SUB_G_UPGRADE_SPEED_UP);
	}

    public static void SendProductSpeedMsg(int iBuildingID)
    {
        // Commits the production speed-up; the cost query is SendProductSpeedInfoMsg, answered in
        // RecProductSpeedNeed.
        Debug.Log("SEND = " + iBuildingID + "product speed");
        CMD_G_ProductBuildSpeedUp requestData = new CMD_G_ProductBuildSpeedUp();
        requestData.dwUserID = PlayerInfo.m_dwGameID;
        requestData.iBuildID = iBuildingID;

        byte[] sendData = Converter.Struct2Bytes(requestData);

        HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_BUILDING_EVENT_CITY, CMD_GAME.SUB_G_BUILDING_PRODUCT_SPEED_UP);
    }

    public static void SendUpgradeSpeedInfoMsg(int iBuildingID)
    {
        // Asks only for the diamond cost of speeding up an upgrade; nothing is spent by this
        // message.
        Debug.Log("SEND = " + iBuildingID + "upgrade speed info");
        CMD_G_UpgradeBuildSpeedUp requestData = new CMD_G_UpgradeBuildSpeedUp();
        requestData.dwUserID = PlayerInfo.m_dwGameID;
        requestData.iBuildID = iBuildingID;

        byte[] sendData = Converter.Struct2Bytes(requestData);

        HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_APPLY_UPGRADE_CITY, CMD_GAME.SUB_G_UPGRADE_SPEED_UP_REQUEST);
    }

    void SendUpgradeSpeed(int iBuildingID)
    {
        // RecUpgradeSpeedNeed passes this method's name as a string to MessageBox.Show along with
        // this.gameObject. Renaming it means changing that string too.
        SendUpgradeSpeedMsg(iBuildingID);
    }

    void SendProductSpeed(int iBuildingID)
    {
        // Named as a string in RecProductSpeedNeed's MessageBox.Show call, so a rename must update
        // that string.
        SendProductSpeedMsg(iBuildingID);
    }

    public static void SendProductSpeedInfoMsg(int iBuildingID)
    {
        // Asks only for the cost of speeding up production; the answer is shown by
        // RecProductSpeedNeed.
        Debug.Log("SEND = " + iBuildingID + "product speed info");
        CMD_G_ProductBuildSpeedUp requestData = new CMD_G_ProductBuildSpeedUp();
        requestData.dwUserID = PlayerInfo.m_dwGameID;
        requestData.iBuildID = iBuildingID;

        byte[] sendData = Converter.Struct2Bytes(requestData);

        HandleGameNetMessage.SendNetData(sendData, CMD_GAME.MAIN_G_BUILDING_EVENT_CITY, CMD_GAME.SUB_G_BUILDING_PRODUCT_SPEED_UP_REQUEST);
    }

	// <summary>
	// 获得某建筑类型的最大等级
	// </summary>
	public static int GetMaxGradeByType(int iType)
	{
		// Starts at 0, so an absent building type returns 0, the same as one that exists only at
		// grade 0. Two buildings of the type at grades 2 and 5 give 5.
		int iGrade = 0;
		foreach(BuildingDataInfo buildingData in m_buildingDataList.Values)
		{
			if(buildingData.iBuildingType == iType)
			{
				if(iGrade < buildingData.iBuildingGrade)
				{
					iGrade = buildingData.iBuildingGrade;
				}
			}
		}
		
		return iGrade;
	}

	#region 网络接收
	
	/// <summary>
	/// 接受了建筑信息
	/// </summary>
	void RecBuildingInfo(byte[] bData)
	{
		// Decodes an array of building records starting at byte offset 0, then applies only their
		// grades to entries already in the own-town map.
		CMD_G_BuildingData[] data = Converter.Bytes2Structs<CMD_G_BuildingData>(bData, 0);
		SetBuildingData(m_buildingDataList, data);

		// Reads the civilization grade from the master info, so the master data must already be
		// loaded when building info arrives. The false argument differs from the true used when a
		// live civilization upgrade arrives.
		BuildingDataInfo.SetCiviliGrade(TownMain.GetMasterInfo().iCiviliGrade, false);
	}

	/// <summary>
	/// 接收了升级建筑信息
	/// </summary>
	void RecBuildingUpgradeInfo(byte[] bData)
	{
		CMD_G_UpgradeBuildingData[] data = Converter.Bytes2Structs<CMD_G_UpgradeBuildingData>(bData, 0);

		// Only the first of the two entry messages to arrive fills the cached worker maximum; the
		// later one leaves it as it is.
		if (m_iMaxWorker == -1)
		{
			m_iMaxWorker = TownMain.GetMasterInfo().iMaxWorker;
		}

		SetUpgradeBuildingData(m_buildingDataList, data);
	}

	/// <summary>
	/// 接受了生产的建筑信息
	/// </summary>
	void RecBuildingProdutInfo(byte[] bData)
	{
		CMD_G_ProductingBuildingData[] data = Converter.Bytes2Structs<CMD_G_ProductingBuildingData>(bData, 0);

		if (m_iMaxWorker == -1)
		{
			m_iMaxWorker = TownMain.GetMasterInfo().iMaxWorker;
			Debug.Log("max = " + BuildingManager.m_iMaxWorker);
		}

		SetProductingBuildingData(m_buildingDataList, data);
	}

	/// <summary>
	/// 升级失败协议
	/// </summary>
	void RecUpgradeFail(byte[] bData)
	{
		CMD_G_UpgradeBuildingFail data = Converter.Bytes2Struct<CMD_G_UpgradeBuildingFail>(bData);
		// The server's failure code is used directly as an index into the local error-text table.
		Toast.Show(CityResourceInfo.m_upgradeError[data.cbfCode]);
	}

	/// <summary>
	/// 升级成功
	/// </summary>
	void RecUpgradeSuc(byte[] bData)
	{
		// The master window is refreshed before the message is even decoded, with a null argument.
		if (null != MasterWnd.Wnd)
		{
			MasterWnd.Wnd.UpdateDisplay(null);
		}
		CMD_G_UpgradeBuildingSuc data = Converter.Bytes2Struct<CMD_G_UpgradeBuildingSuc>(bData);
		
		//建筑
		BuildingDataInfo bd;
		System.Object temp;
		CMD_G_MasterData master = TownMain.GetMasterInfo();

		// Worked out before master.iWorker is overwritten further down. If the client holds 5
		// workers and the server now reports 3, then 2 workers are sent to the building. Moving
		// the overwrite above this line would make the count 0.
		int minusWorker = master.iWorker - data.iWorker;
		if(m_buildingDataList.TryGetValue(data.iBID, out temp))
		{
			bd = (BuildingDataInfo)temp;
			BuildingModel bm = bd.buildingModel;
			if(bm != null)
			{
				// Passes the old worker count, master.iWorker, where the production handlers pass
				// master.iMaxWorker. No worker animation runs when the building has no model.
				WorkerMain.StartWork(bm, master.iWorker, minusWorker, E_WorkerMainState.eCreateBuild, E_GoToWorkType.eNomal);
			}

			// Stores the remaining upgrade time sent by the server.
			bd.SetUpgradeTime(data.iLastingTime);
		}
		else
		{
			Debug.LogError("no this building ID =" + data.iBID);
		}

		
		//用户信息
		master.dwUserID	= data.dwUserID;
		// The server's totals replace the local ones. Changes to the copied master data only take
		// effect once SetMasterInfo is called.
		master.iDiamond	= data.iDiamod;
		master.iFood	= data.iFood;
		master.iGold	= data.iGold;
		master.iWorker	= data.iWorker;
		master.iMaxWorker	= data.iMaxWorker;
		TownMain.SetMasterInfo(master, false);

		//更新建筑界面
		MasterWnd.UpdateDisplay<BaseBuildingPanel>(data.iBID);

		AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_STARTWORK, AudioMain.STYLE.New);
	}

	/// <summary>
	/// 升级完成
	/// </summary>
	void RecUpgradeFinish(byte[] bData)
	{
		// Plays the upgrade sound only when the next level to load is the town scene. The later
		// stop-work sound plays in any scene.
		if(Loading.NextLevelName == "Town")
		{
			AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_BUILDING_UP, AudioMain.STYLE.New);
		}

		CMD_G_UpgradeBuildingFinish data = Converter.Bytes2Struct<CMD_G_UpgradeBuildingFinish>(bData);

		//建筑
		BuildingDataInfo bd;
		System.Object temp;
		// An unknown ID returns early, skipping the master update, the UI refresh and the toast.
		// That guarantees bd is set at the final line.
		if(m_buildingDataList.TryGetValue(data.iBID, out temp))
		{
			bd = (BuildingDataInfo)temp;
			// true here versus false in SetBuildingData separates a live upgrade from the initial
			// load of grades.
			bd.SetGrade(data.iGrade, true);

            // Returns the workers that the upgrade had occupied at this building.
            WorkerMain.RecoverWorker(data.iBID);

            ActivitiesNetMsg.SetBuildingActivity(bd);
		}
		else
		{
			Debug.LogError("no this building ID =" + data.iBID);
			return;
		}

		// The raw message bytes are handed on unchanged, not the decoded struct.
		ChatMessage.UserTipsBuildingUpgrade(bData);

		//用户信息
		CMD_G_MasterData master = TownMain.GetMasterInfo();
		master.iMaxWorker = data.iMaxWorker;
		// The worker count arrives in a different numeric type and is cast to int before it is
		// stored.
		master.iWorker = (int)data.iWorker;
		master.iGradeXp = data.iXP;
		master.iCiviliNum = data.iCivil;
		TownMain.SetMasterInfo(master, false);

		//更新UI
		MasterWnd.UpdateDisplay<UpgradeSpeedPanel>(data.iBID);

		AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_STOPWORK, AudioMain.STYLE.New);

		Toast.BuildingUpgrade(bd.strBuildingName, data.iGrade);
	}

    void RecUpgradeSpeedFail(byte[] bData)
    {
        CMD_G_UpgradeBuildSpeedUpFail data = Converter.Bytes2Struct<CMD_G_UpgradeBuildSpeedUpFail>(bData);
        // Shows only the building ID and the raw failure value, with no text lookup.
        Toast.Show(data.iBuildID + @":" + data.ubsf);
    }

    void RecUpgradeSpeedSuc(byte[] bData)
    {
        CMD_G_UpgradeBuildSpeedUpSuc data = Converter.Bytes2Struct<CMD_G_UpgradeBuildSpeedUpSuc>(bData);

        //用户信息
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        // A successful speed-up changes only the diamond total; building timing is left to later
        // messages.
        master.iDiamond = data.iDiamod;
        TownMain.SetMasterInfo(master, false);

		//更新UI
		MasterWnd.UpdateDisplay<BaseBuildingPanel>(data.iBuildID);
    }

    void RecUpgradeSpeedNeed(byte[] bData)
    {
        CMD_G_SpeedUpNeedResource data = Converter.Bytes2Struct<CMD_G_SpeedUpNeedResource>(bData);
        // The cost is negated for display: if iDiamod is -30, the prompt reads 消耗30加速. Confirming
        // calls SendUpgradeSpeed with data.iBuildID.
        string strInfo = "消耗" + (-data.iDiamod) + "加速";
		MessageBox.Show(MessageBox.MB.CONFIRM, strInfo, this.gameObject, "SendUpgradeSpeed", data.iBuildID);
    }

	/// <summary>
	/// 生产失败
	/// </summary>
	void RecProductFail(byte[] bData)
	{
		CMD_G_ProductFail data = Converter.Bytes2Struct<CMD_G_ProductFail>(bData);
		// The failure code is used directly as an index into the production failure text table.
		Toast.Show(CityResourceInfo.m_strProductFail[data.pf]);
	}

	/// <summary>
	/// 生产成功
	/// </summary>
	void RecProductSuc(byte[] bData)
	{
		CMD_G_ProductSuc data = Converter.Bytes2Struct<CMD_G_ProductSuc>(bData);

		//建筑
		BuildingDataInfo bd;
		System.Object temp;
		CMD_G_MasterData master = TownMain.GetMasterInfo();
		// Same ordering as in RecUpgradeSuc: taken before master.iWorker is overwritten below, so
		// a drop from 6 to 4 sends 2 workers.
		int minusWorker = master.iWorker - data.iWorker;
		if(m_buildingDataList.TryGetValue(data.iBID, out temp))
		{
			bd = (BuildingDataInfo)temp;
			bd.SetBuildingProduct(m_iApplyProductType);
            // Workers are only dispatched when the building reports that its display can be
            // updated. The product type is still recorded either way.
            if (bd.CanUpdateDisplay())
            {
				// The worker state is looked up from the building type in WorkerMain's table and
				// cast to the enum.
				WorkerMain.StartWork(bd.buildingModel, master.iMaxWorker, minusWorker, 
				                     (E_WorkerMainState)WorkerMain.m_buildingProductType[bd.iBuildingType], E_GoToWorkType.eNomal);
            }
		}
		else
		{
			Debug.LogError("no this building id = " + data.iBID);
		}

		//用户信息
		master.iWorker	= data.iWorker;
		master.iStamina = data.iStamina;
		master.iGold	= data.iGold;
		master.iFood	= data.iFood;
		TownMain.SetMasterInfo(master, false);

		//更新UI
		MasterWnd.UpdateDisplay<BaseBuildingPanel>(data.iBID);
		AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_STARTWORK, AudioMain.STYLE.New);
	}

	/// <summary>
	/// 收菜
	/// </summary>
	void RecProductCanHarvest(byte[] bData)
	{
		CMD_G_ProductHarvest data = Converter.Bytes2Struct<CMD_G_ProductHarvest>(bData);
		
		//建筑
		BuildingDataInfo bd;
		System.Object temp;
		CMD_G_MasterData master = TownMain.GetMasterInfo();
		if(m_buildingDataList.TryGetValue(data.iBuildID, out temp))
		{
			bd = (BuildingDataInfo)temp;
			// Marks the building harvestable and frees its workers. The master worker count is
			// still updated when the building ID is unknown.
			bd.SetBuildingCanHavest();
            WorkerMain.RecoverWorker(data.iBuildID);

            GuidePrompt.PromptHarvest(bd);
		}
		else
		{
			Debug.LogError("no this building id = " + data.iBuildID);
		}
		
		//用户信息
		master.iWorker	= data.iWorker;
		TownMain.SetMasterInfo(master, false);
		
		//更新UI
		MasterWnd.UpdateDisplay<ProductSpeedPanel>(data.iBuildID);

		AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_STOPWORK, AudioMain.STYLE.New);
	}

	/// <summary>
	/// 生产完成
	/// </summary>
	void RecProductFinish(byte[] bData)
	{
		CMD_GProductFinish data = Converter.Bytes2Struct<CMD_GProductFinish>(bData);

		//用户信息
		CMD_G_MasterData master = TownMain.GetMasterInfo();
		AwardItemsInfo award = new AwardItemsInfo();
		// The reward is the difference between the server's new totals and the local ones, so it
		// must be computed before master is overwritten. Local food 100 and server food 160 give a
		// reward of 60.
		award.iFood = data.iFood - master.iFood;
		award.iGold = data.iGold - master.iGold;
		award.iXp = data.iExperience - master.iGradeXp;
		Debug.Log(award.iFood + ":" + award.iGold);

		//建筑
		BuildingDataInfo bd;
		System.Object temp;
		if(m_buildingDataList.TryGetValue((int)data.iBuildID, out temp))
		{
			bd = (BuildingDataInfo)temp;
			// The reward is passed by ref, so this call can change it in place.
			bd.SetBuildingHavestSuc(ref award);
		}
		else
		{
			Debug.LogError("no this building id = " + data.iBuildID);
		}

		// Master totals are always replaced by the server's, even when the building is unknown.
		master.iFood = data.iFood;
		master.iGold = data.iGold;
		master.iWorker = data.iWorker;
		master.iCiviliNum = data.iCivil;
		master.iGradeXp = data.iExperience;

		TownMain.SetMasterInfo(master, false);
	}

	/// <summary>
	/// 妖魔洞收菜(用于更新收菜类型)
	/// </summary>
	void RecCaveProductFinish(byte[] bData)
	{
		CMD_GCaveProductFinish data = Converter.Bytes2Struct<CMD_GCaveProductFinish>(bData);
		
		//用户信息
		CMD_G_MasterData master = TownMain.GetMasterInfo();
		AwardItemsInfo award = new AwardItemsInfo();
		award.iFood = data.iFood - master.iFood;
		award.iGold = data.iGold - master.iGold;

		// Besides the food and gold differences, the cave reward carries one item and its count.
		// It has no experience part, unlike RecProductFinish.
		award.iProp1 = data.iGoods;
		award.iPropNum1 = data.iCount;

		//建筑
		BuildingDataInfo bd;
		System.Object temp;
		if(m_buildingDataList.TryGetValue((int)data.iBuildID, out temp))
		{
			bd = (BuildingDataInfo)temp;
			bd.SetBuildingHavestSuc(ref award);
		}
		else
		{
			// An unknown ID here is only a warning, while the other handlers log an error.
			Debug.LogWarning("err building id = " + data.iBuildID);
		}
		
		master.iFood = data.iFood;
		master.iGold = data.iGold;
		master.iWorker = data.iWorker;
		
		TownMain.SetMasterInfo(master, false);

		//更新UI
		MasterWnd.UpdateDisplay<BaseBuildingPanel>(data.iBuildID);
	}
  
    void RecProductSpeedFail(byte[] bData)
    {
        CMD_G_ProductBuildSpeedUpFail data = Converter.Bytes2Struct<CMD_G_ProductBuildSpeedUpFail>(bData);
        Toast.Show(data.iBuildID + @":" + data.pbsf);
    }

    void RecProductSpeedSuc(byte[] bData)
    {
        CMD_G_ProductBuildSpeedUpSuc data = Converter.Bytes2Struct<CMD_G_ProductBuildSpeedUpSuc>(bData);

        //用户信息
        CMD_G_MasterData master = TownMain.GetMasterInfo();
        // As with upgrades, a production speed-up success changes only the diamond total.
        master.iDiamond = data.iDiamod;
        TownMain.SetMasterInfo(master, false);

		//更新UI
		MasterWnd.UpdateDisplay<BaseBuildingPanel>(data.iBuildID);
    }

    void RecProductSpeedNeed(byte[] bData)
    {
        CMD_G_SpeedUpNeedResource data = Converter.Bytes2Struct<CMD_G_SpeedUpNeedResource>(bData);
        // Same negation as for upgrades: -30 displays as 30. Confirming calls SendProductSpeed.
        string strInfo = "消耗" + (-data.iDiamod) + "钻石加速";
		MessageBox.Show(MessageBox.MB.CONFIRM, strInfo, this.gameObject, "SendProductSpeed", data.iBuildID);
    }

    void RecProductGainFail(byte[] bdata)
    {
        CMD_G_ProductFail data = Converter.Bytes2Struct<CMD_G_ProductFail>(bdata);
		// Unlike RecProductFail, this shows the raw failure value with no text lookup.
		Toast.Show(data.pf + "\0");
    }

    void RecCiviUpgradeSuc(byte[] bData)
    {
        CMD_G_LevelUpgradeSuc data = Converter.Bytes2Struct<CMD_G_LevelUpgradeSuc>(bData);
        // true marks a live civilization upgrade, unlike the false passed during the initial
        // building load.
        BuildingDataInfo.SetCiviliGrade(data.iLevel, true);

        CMD_G_MasterData master = TownMain.GetMasterInfo();
        // The message's experience value is stored as the civilization points.
        master.iCiviliNum = data.iXp;
        master.iCiviliGrade = data.iLevel;
        TownMain.SetMasterInfo(master, false);
    }

	void RecCaveProductSuc(byte[] bData)
	{
		CMD_G_CaveProductSuc data = Converter.Bytes2Struct<CMD_G_CaveProductSuc>(bData);

		//用户信息
        CMD_G_MasterData master = TownMain.GetMasterInfo();
		//建筑
		BuildingDataInfo bd;
		System.Object temp;
		// Taken before the overwrite below. The workers are sent to train pets, and the building
		// is set to product type 0 with the server's time.
		int minusWorker = master.iWorker - data.iWorker;
		if(m_buildingDataList.TryGetValue(data.iBID, out temp))
		{
			bd = (BuildingDataInfo)temp;
			bd.SetBuildingProduct(0, data.iTime);
			WorkerMain.StartWork(bd.buildingModel, master.iMaxWorker, minusWorker, E_WorkerMainState.eTrainPet, E_GoToWorkType.eNomal);
		}
		else
		{
			Debug.LogError("no this building id = " + data.iBID);
		}
	
		//用户信息
		master.iWorker	= data.iWorker;
		master.iStamina	= data.iStamina;
		master.iDiamond	= data.iDiamod;
		master.iGold	= data.iGold;
		TownMain.SetMasterInfo(master, false);	
		
		//更新UI
		MasterWnd.UpdateDisplay<BaseBuildingPanel>(data.iBID);	
	}
	#endregion

	/// <summary>
	/// 加载图片集
	/// </summary>
	public static void GetBuildingAtlas(int iBuildingType, int iIndex, CallBackFun fun)
	{
		// Builds the path from the type's skin name and the index. A skin name X with index 2
		// gives DynamicPrefabs/Building/X/X2.
		string strSkinName = BuildingDefine.GetTypeDefine(iBuildingType).strSkinName;
		string strPath = "DynamicPrefabs/Building/"+ strSkinName +"/"+ strSkinName + iIndex;
		
		AssetBundleLoader.LoadAtlas(strPath, null,  delegate(UIAtlas atlas, UISprite sp)
		                            {
			// The callback is skipped when fun is null. The loaded sprite is never passed on; only
			// the atlas is.
			if(fun != null)
			{
				fun.Invoke(atlas);
			}
		});
	}

	/// <summary>
	/// 遍历查消除任务的建筑ID，然后发给服务器
	/// </summary>
	public static void InquiryBuildingTask()
	{
		// Rebuilds the shared task-to-building relation from scratch each call.
		TASKS.m_taskBuldingRelation.Clear();

		int iTaskID;
		System.Object temp;
		List<int> mList;

		foreach(BuildingDataInfo data in m_buildingDataList.Values)
		{	
			// Only buildings at grade 0 are grouped by their task ID. If grade-0 buildings 7 and 9
			// both have task 3, the relation becomes 3 mapped to [7, 9].
			if(data.iBuildingGrade == 0)
			{
				iTaskID = data.InfoBulding.iTaskID;
				if(TASKS.m_taskBuldingRelation.TryGetValue(iTaskID, out temp))
				{
					mList = (List<int>)temp;
					mList.Add(data.iBuildingID);
				}
				else
				{
					mList = new List<int>();
					mList.Add(data.iBuildingID);
					TASKS.m_taskBuldingRelation.Add(iTaskID, mList);
				}
			}
		}

		// Nothing is sent when no grade-0 building exists.
		if(TASKS.m_taskBuldingRelation.Count == 0){return;}

		CMD_G_TaskInquiry[] info = new CMD_G_TaskInquiry[TASKS.m_taskBuldingRelation.Count];
		int n = 0;
		// One inquiry goes out per distinct task ID, in the key order of the relation map.
		foreach(int id in TASKS.m_taskBuldingRelation.Keys)
		{
			info[n].dwUserID = PlayerInfo.m_dwGameID;
			info[n].iTaskID = id;
			n++;
		}

		TASKS.SendInquiryTask(info);
	}

	/// <summary>
	/// 清除所有数据
	/// </summary>
	public static void ClearAllData()
	{
		foreach(BuildingDataInfo data in m_buildingDataList.Values)
		{
			// Resets each entry's data but keeps every entry in the map, unlike OnDestroy, which
			// removes them all.
			data.ClearData();
		}
	}

	public static BuildingDataInfo FindBuilding(int iBID, int iBTID, int iGrade)
	{
		BuildingDataInfo bfind = null;
		foreach(BuildingDataInfo bdata in m_buildingDataList.Values)
		{
			// An ID or type of 0 acts as a wildcard, and iGrade is a minimum.
			if(iBID == 0 || bdata.iBuildingID == iBID)
			{
				if(iBTID == 0 || bdata.iBuildingType == iBTID)
				{
					if(iGrade <= bdata.iBuildingGrade)
					{
						// The first match is kept as a fallback, but the first idle match
						// (MAIN_STATE.NONE) replaces it and ends the search. With matches A busy
						// and B idle, B is returned; with only busy matches, the first one is.
						// Null means nothing matched.
						if(bfind == null)
						{
							bfind = bdata;
						}
						
						if(bdata.mainState == BuildingDataInfo.MAIN_STATE.NONE)
						{
							bfind = bdata;
							break;
						}
					}
				}
			}
		}

		return bfind;
	}

	public static LocalTaskProduct FindBuildingProduct(int iBID, int iBTID, int iProductID)
	{
		LocalTaskProduct lf = new LocalTaskProduct();
		foreach(BuildingDataInfo data in m_buildingDataList.Values)
		{
			G_BuildTypeProductType buildProduct = data.InfoAllProductType;
			// Only buildings with at least one product are considered. A returned iBID of 0 means
			// nothing matched.
			if(buildProduct.iNum > 0)
			{
				if(iBID == 0 || iBID == data.iBuildingID)
				{
					if(iBTID == 0 || iBTID == data.iBuildingType)
					{
						// With product ID 0, the first product of the first matching building is
						// used, and the scan stops at that building whether or not it is idle.
						if(iProductID == 0)
						{
							if(lf.iBID == 0)
							{
								lf.iBID = data.iBuildingID;
								lf.iProductID = buildProduct.iProductList[0];
							}
							
							if(data.mainState == BuildingDataInfo.MAIN_STATE.NONE)
							{
								lf.iBID = data.iBuildingID;
								lf.iProductID = buildProduct.iProductList[0];
								break;
							}
							break;
						}
						else
						{
							// Otherwise the building must list the requested product. As in
							// FindBuilding, the first such building is a fallback and the first
							// idle one wins.
							bool bHas = false;
							foreach(int id in buildProduct.iProductList)
							{
								if(id == iProductID)
								{
									bHas = true;
								}
							}

							if(bHas)
							{
								if(lf.iBID == 0)
								{
									lf.iBID = data.iBuildingID;
									lf.iProductID = iProductID;
								}
								
								if(data.mainState == BuildingDataInfo.MAIN_STATE.NONE)
								{
									lf.iBID = data.iBuildingID;
									lf.iProductID = iProductID;
									break;
								}
							}
						}
					}
				}
			}
		}
		
		return lf;
	}

	/// <summary>
	/// 初始化BuildingDataInfo
	/// </summary>
	public static void InitAllBuilding()
	{
		InitAllBuilding(m_buildingDataList);
	}

	public static void InitAllBuilding(XMap<int, System.Object> buildMap)
	{
		// Discards all existing entries, then creates one fresh BuildingDataInfo for each ID in
		// BuildingDefine.m_InitList. The overload lets a caller fill a map other than the own
		// town's.
		buildMap.Clear();

		BuildingDataInfo buildingData = null;
		foreach(int id in BuildingDefine.m_InitList)
		{
			buildingData = new BuildingDataInfo(id);
			buildMap.Add(id, buildingData);
		}
	}

	/// <summary>
	/// 把服务器发来的数据写进
	/// </summary>
	public static void SetBuildingData(XMap<int, System.Object> buildMap ,CMD_G_BuildingData[] data)
	{
		foreach(CMD_G_BuildingData bdata in data)
		{
			// Records with ID 0 are skipped, and records whose ID is not already in the map are
			// only logged. The map must therefore be filled first.
			if(bdata.iID == 0){continue;}

			BuildingDataInfo buildingData;
			System.Object temp;
			if(buildMap.TryGetValue(bdata.iID, out temp))
			{
				buildingData = (BuildingDataInfo)temp;
			    // Applies the grade with false, the same flag used throughout the initial load.
			    buildingData.SetGrade(bdata.iGrade, false);
			}
			else
			{
				Debug.LogWarning("no this building id = " + bdata.iID);
			}
		}
	}

	public static void SetUpgradeBuildingData(XMap<int, System.Object> buildMap, CMD_G_UpgradeBuildingData[] data)
	{
		foreach(CMD_G_UpgradeBuildingData bdata in data)
		{
			if(bdata.iID == 0){continue;}

			BuildingDataInfo buildingData;
			System.Object temp;
			if(buildMap.TryGetValue(bdata.iID, out temp))
			{
				buildingData = (BuildingDataInfo)temp;
				// Stores the remaining upgrade time for each building that is upgrading when the
				// player enters.
				buildingData.SetUpgradeTime(bdata.iNeedLastingTime);
			}
			else
			{
				Debug.LogError("no this building ID =" + bdata.iID);
			}
		}
	}

	public static void SetProductingBuildingData(XMap<int, System.Object> buildMap, CMD_G_ProductingBuildingData[] data)
	{
		foreach(CMD_G_ProductingBuildingData bdata in data)
		{
			if(bdata.iBID == 0){continue;}

			BuildingDataInfo buildingData;
			System.Object temp;
			// The record's ID is cast to int to match the map's key type; each building found gets
			// its product type and remaining time.
			if(buildMap.TryGetValue((int)bdata.iBID, out temp))
			{
				buildingData = (BuildingDataInfo)temp;
				buildingData.SetBuildingProduct(bdata.iProductType, bdata.iNeedTime);
			}
			else
			{
				Debug.LogError("no this building ID =" + bdata.iBID);
			}
		}
	}
}
