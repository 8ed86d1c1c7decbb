// 龙岛木桩服务器推送消息处理。
public class DragonIslandMessage : GameMsgHandler
{
	// 声明函数类型。
	delegate void ReceiveMsg(CMD_Net_Mes data);
	/// <summary>
	/// Maps a combined main/sub command key to its handler; the delegate is stored as object and
	/// cast back to ReceiveMsg at dispatch.
	/// </summary>
	private XMap<long, object> MesParser = new XMap<long, object>();

	// Use this for initialization
	void Start ()
	{
		// Player island data arrives under the enter-environment main id and the fight record
		// under the fighting-event main id; all other messages share the island main id.
		Regist (CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_ISLAND_DATA, UserLogin);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_THROW_SUC, DiceSuccess);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_THROW_FAIL, DiceFail);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_FIGHT_EVENT_SUC, EventSuccess);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_FIGHT_EVENT_FAIL, EventFail);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_GIVEUP_EVENT, GiveUpEvent);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_GET_CHEST_SUC, GetBoxSuccess);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_GET_CHEST_FAIL, GetBoxFail);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_GIVE_TIMES_SUC, GiveTimesSuccess);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_GIVE_TIMES_FAIL, GiveTimesFail);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_UPDATE_THROW_TIMES, UpdateTimes);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_UPDATE_SCORE, UpdateScore);
		Regist (CMD_GAME.MAIN_G_FIGHTING_EVENT, CMD_GAME.SUB_G_ISLAND_FIGHTRECORD, FightEvent);
		Regist (CMD_GAME.MAIN_G_ISLAND, CMD_GAME.SUB_G_UPDATE_TASK_TIMES, UpdateTaskTimes);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void Regist (CMD_GAME main, CMD_GAME sub, ReceiveMsg parser)
	{
		RegisterNetEvent (main, sub);
		// The main id fills the upper 32 bits and the sub id the lower bits, so main 2 and sub 7
		// give 2·4294967296 + 7 = 8589934599. Each pair yields a distinct key as long as the sub
		// id is non-negative.
		MesParser.Add ((((long)main) << 32) + (int)sub, parser);
	}

	public override void HandleNetMsg (CMD_Net_Mes netData)
	{
		// Rebuilds the key from the message header the same way Regist does, so each message
		// reaches the parser registered for its pair; pairs with no parser are dropped without
		// notice.
		long key = (((long)netData.dwMainID) << 32) + netData.dwSubID;
		if (MesParser.ContainsKey (key)) {
			((ReceiveMsg)MesParser [key]) (netData);
		}
	}

	// 龙岛木桩玩家数据
	void UserLogin (CMD_Net_Mes netData)
	{
		// Overwrites the cached island record with the server snapshot; iTaskTimes is not touched
		// here and is set only by UpdateTaskTimes.
		CMD_G_IslandData protoc = Converter.Bytes2Struct<CMD_G_IslandData> (netData.byteData);
		C_DragonIslandData saveData = (C_DragonIslandData)PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		saveData.iPointID = protoc.iPointID;
		saveData.iTimes = protoc.iTimes;
		saveData.iGiveTimes = protoc.iGiveTimes;
		saveData.iType = protoc.iType;
		saveData.iEventID = protoc.iEventID;
		saveData.iEventStatus = protoc.iEventStatus;
		saveData.iScore = protoc.iScore;
		saveData.iStartChest = protoc.iStartChest;
		saveData.iRewardTimes = protoc.iRewardTimes;
		saveData.iTeamChest = protoc.iTeamChest;
		saveData.iPresentUserName = protoc.iPresentUserName;
		// The edited record is stored back into its slot, as each handler here that edits it does.
		PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA] = saveData;
	}

	//骰子成功
	void DiceSuccess (CMD_Net_Mes netData)
	{
		CMD_G_Throw_Suc protoc = Converter.Bytes2Struct<CMD_G_Throw_Suc> (netData.byteData);
		G_Point point = new G_Point();
		// The landing point's configuration supplies the event type, which becomes the record's
		// iType.
		ScriptInfo.G_GetPoint (protoc.iPoint, ref point);
		C_DragonIslandData saveData = (C_DragonIslandData)PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		saveData.iPointID = protoc.iPoint;     
		saveData.iEventID = protoc.iEventID;
		// The throw count is advanced locally, not read from the message. iEventStatus goes to 1
		// after a throw; EventSuccess moves it to 2, and the clearing paths reset it to 0.
		saveData.iTimes = saveData.iTimes + 1;
		saveData.iType = point.iEventType;
		saveData.iEventStatus = 1;
		saveData.iStartChest = protoc.iBeginChest;
		PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA] = saveData;
		
		MasterWnd.GetInstance<DragonIsland>().DiceSuccessInfo(protoc);
		MasterWnd.GetInstance<DragonIsland>().UpdateLeftTimes();
	}
	
	//骰子失败
	void DiceFail (CMD_Net_Mes netData)
	{
		CMD_G_Throw_Fail protoc = Converter.Bytes2Struct<CMD_G_Throw_Fail> (netData.byteData);
		// The failure code is used directly as the key into the throw error texts.
		Toast.Show(GSTR.dictThrowErrorTxt[protoc.enFail]);
	}

    // 挑战事件
    void FightEvent(CMD_Net_Mes netData)
    {
		// Hides the dice control, switches the master into battle status and passes the raw
		// message to the battle setup before the battle loads.
		MasterWnd.GetInstance<DragonIsland>().mRollDice.SetActive(false);
		MasterData.Status = MasterData.MasterStatus.STAT_BATTLE;
		BattleMultiplayer.SetDragonIslandPVE(netData);
        DuplicateMessage.LoadBattle();
    }

	//完成任务次数
	void UpdateTaskTimes (CMD_Net_Mes netData)
	{
		CMD_UpdateTaskTimes protoc = Converter.Bytes2Struct<CMD_UpdateTaskTimes> (netData.byteData);
		// An iInit of 0 replaces the cached record with a new one that holds only the task count,
		// so every other field starts at its default and the description uses that default event
		// id. Any other value updates only iTaskTimes on the existing record.
		if (protoc.iInit == 0) {
			C_DragonIslandData data = new C_DragonIslandData();
			data.iTaskTimes = protoc.iTimes;
			PlayerData.GlobalData[(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA] = data;
			if (MasterWnd.GetInstance<DragonIsland>() != null)
			{
				MasterWnd.GetInstance<DragonIsland>().SetEventDesc(data.iEventID);
			}
		} else {
			C_DragonIslandData saveData = (C_DragonIslandData)PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
			saveData.iTaskTimes = protoc.iTimes;
			PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA] = saveData;
			if (MasterWnd.GetInstance<DragonIsland>() != null)
			{
				MasterWnd.GetInstance<DragonIsland>().SetEventDesc(saveData.iEventID);
			}
		}
	}
	
	//任务成功
	void EventSuccess (CMD_Net_Mes netData)
	{
		CMD_G_EventComplete_Suc protoc = Converter.Bytes2Struct<CMD_G_EventComplete_Suc> (netData.byteData);
		C_DragonIslandData saveData = (C_DragonIslandData)PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		// With neither a follow-up event nor a chest (both ids at most 0), type, event id and
		// status all go to 0. Otherwise type becomes 1, status becomes 2, and the event id is
		// kept.
		if (protoc.iEventID <= 0 && protoc.iChestID <= 0) {
			saveData.iType = 0;
			saveData.iEventID = 0;
			saveData.iEventStatus = 0;
		} else {
			saveData.iType = 1;
			saveData.iEventStatus = 2;
		}
		PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA] = saveData;
		if (MasterWnd.GetInstance<DragonIsland>() != null)
		{
			MasterWnd.GetInstance<DragonIsland>().SetDiceState(saveData.iType);
			MasterWnd.GetInstance<DragonIsland>().SetEventDesc(saveData.iEventID);
		}
		
		// A nonzero diamond value replaces the master's diamond total instead of adding to it; a
		// value of 0 leaves the total unchanged.
		if (protoc.iDiamond != 0)
		{
			CMD_G_MasterData master = TownMain.GetMasterInfo();
			master.iDiamond = protoc.iDiamond;
			TownMain.SetMasterInfo(master);
		}
	}

	//任务失败
	void EventFail (CMD_Net_Mes netData)
	{
		CMD_G_Fight_Fail protoc = Converter.Bytes2Struct<CMD_G_Fight_Fail> (netData.byteData);
		Toast.Show(GSTR.dictEventErrorTxt[protoc.enFail]);
	}

	//放弃任务
	void GiveUpEvent (CMD_Net_Mes netData)
	{
		// Giving up clears the event the same way a finished event with no follow-up does.
		C_DragonIslandData saveData = (C_DragonIslandData)PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		saveData.iType = 0;
		saveData.iEventID = 0;
		saveData.iEventStatus = 0;
		PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA] = saveData;
		MasterWnd.GetInstance<DragonIsland>().UpdateRewardList();
		MasterWnd.GetInstance<DragonIsland>().SetEventDesc(saveData.iEventID);
		MasterWnd.GetInstance<DragonIsland>().SetDiceState(saveData.iType);
	}

	//获取宝箱成功
	void GetBoxSuccess (CMD_Net_Mes netData)
	{
		CMD_GetChest_Suc protoc = Converter.Bytes2Struct<CMD_GetChest_Suc> (netData.byteData);
		C_DragonIslandData saveData = (C_DragonIslandData)PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		// iType 2 stores iLimit in the first of the 20 team chest slots that is 0 or less. With
		// slots [5, 10, 0, …] it lands at index 2, and with all 20 filled nothing is stored. iType
		// 1 clears the start chest, and iType 3 clears the event and starts the box animation.
		// Other values only refresh the window.
		if (protoc.iType ==2)
		{
			for (int i = 0; i < 20; i++) {
				if (saveData.iTeamChest [i] <= 0)
				{
					saveData.iTeamChest [i] = protoc.iLimit;
					break;
				}
			}
		}
		else if (protoc.iType ==1)
		{
			saveData.iStartChest = 0;
		}
		else if (protoc.iType ==3)
		{
			saveData.iType = 0;
			saveData.iEventID = 0;
			saveData.iEventStatus = 0;
			MasterWnd.GetInstance<DragonIsland>().StartBoxAni(true);
		}
		PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA] = saveData;
		MasterWnd.GetInstance<DragonIsland>().UpdateRewardList();
		MasterWnd.GetInstance<DragonIsland>().SetEventDesc(saveData.iEventID);
		MasterWnd.GetInstance<DragonIsland>().UpdateOrigionBox();
		MasterWnd.GetInstance<DragonIsland>().ProgressInit();
	}

	//获取宝箱失败
	void GetBoxFail (CMD_Net_Mes netData)
	{
		CMD_GetChest_Fail protoc = Converter.Bytes2Struct<CMD_GetChest_Fail> (netData.byteData);
		Toast.Show(GSTR.dictGetBoxErrorTxt[protoc.enfail]);
	}

	//给予次数成功
	void GiveTimesSuccess (CMD_Net_Mes netData)
	{
		Toast.Show("赠送骰子次数成功！");
	}

	//给予次数失败
	void GiveTimesFail (CMD_Net_Mes netData)
	{
		CMD_GiveTimes_Fail protoc = Converter.Bytes2Struct<CMD_GiveTimes_Fail> (netData.byteData);
		Toast.Show(GSTR.dictGiveErrorTxt[protoc.enfail]);
	}

	//更新次数
	void UpdateTimes (CMD_Net_Mes netData)
	{
		CMD_UpdateThrowTimes protoc = Converter.Bytes2Struct<CMD_UpdateThrowTimes> (netData.byteData);
		C_DragonIslandData saveData = (C_DragonIslandData)PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		if (protoc.iType == 1)
		{
			saveData.iGiveTimes = saveData.iGiveTimes + 1;
		}
		// The name check does not depend on i, so a message without a user name leaves on the
		// first pass. It shows the new total minus iRewardTimes (a total of 8 after 5 shows 3) and
		// saves 8. A message with a name fills the first empty slot of five; if all five are
		// filled, the name is not recorded.
		for (int i = 0; i < 5; i++) {
			if (string.IsNullOrEmpty (protoc.cUserName))
			{
				Toast.Show (string.Format ("获得[2dcf22]{0}[-]次投掷次数", protoc.iTimes - saveData.iRewardTimes));
				saveData.iRewardTimes = protoc.iTimes;
				break;
			} else {
				if (string.IsNullOrEmpty (saveData.iPresentUserName [i].cUserName))
				{
					saveData.iPresentUserName [i].cUserName = protoc.cUserName;
					break;
				}
			}
		}
		PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA] = saveData;
		if (MasterWnd.GetInstance<DragonIsland>() != null)
		{
			MasterWnd.GetInstance<DragonIsland>().UpdateLeftTimes();
			MasterWnd.GetInstance<DragonIsland>().UpdateGiveInfo();
		}
	}

	//更新分数
	void UpdateScore (CMD_Net_Mes netData)
	{
		CMD_UpdateScore protoc = Converter.Bytes2Struct<CMD_UpdateScore> (netData.byteData);
		C_DragonIslandData saveData = (C_DragonIslandData)PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA];
		// The score is replaced by the server value, and the progress display is rebuilt if the
		// window is open.
		saveData.iScore = protoc.iScore;
		PlayerData.GlobalData [(int)GAME_DATA_TYPE.DRAGON_ISLAND_DATA] = saveData;
		if (MasterWnd.GetInstance<DragonIsland>() != null)
		{
			MasterWnd.GetInstance<DragonIsland>().ProgressInit();
		}
	}
}
