/*
 * Receives the server's clan (fight team) sub-commands and applies each one to the client's cached
 * state and open windows. Each private handler is named after the sub-command it processes. It
 * decodes the message bytes into a struct or struct array, updates ClanData.GlobalData,
 * ClanData.MyData or PlayerData.MyData, and then refreshes the affected windows or shows a toast.
 * GlobalData holds lists seen before joining: search results, recruit posts and invitations.
 * MyData holds the player's own clan and is null while the player is in no clan. Handlers that set
 * it to null must read anything they still need from it first. The time-boss handlers also run a
 * repeating one-second check that watches for the end of the battle.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClanEventParser : EventParser
{
	/// <summary>
	/// Set in Start and cleared in OnDestroy, so it is null before this component's first frame and
	/// again after it is destroyed.
	/// </summary>
	public static ClanEventParser m_Instance;

	public ClanEventParser() { }

	/** The MAIN_G_FIGHTTEAM_EVENT Command */
	override public CMD_GAME MainMessage
	{
		// The main command whose sub-commands this parser accepts.
		get { return CMD_GAME.MAIN_G_FIGHTTEAM_EVENT; }
	}
	
	/// <summary>
	/// The sub-commands this parser accepts under MainMessage.
	/// </summary>
	override public List<CMD_GAME> listSubMessages
	{
		get {
			// A fresh list is built on every read, so changes a caller makes to it do not persist.
			List<CMD_GAME> _list = new List<CMD_GAME>();
			// 4. 战队搜索结果
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_LOOKRECRUIT);
			// 5. 战队列表
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_LIST);
			// 6. 战队邀请列表
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_INVITE_LIST);
			// 大厅发送的战队信息
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_BASE);
			// 所有战队成员
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_MEMBER);
			// 战队申请列表
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_PLAY_LIST);
			// 战队成员申请列表
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_REQ_LIST);
			// 战队事件
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_LOOKEVENT_S);
			// 搜索战队
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SEARCH);
			// 创建战队成功
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_CREATE_SUC);
			// 创建战队失败
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_CREATE_FAIL);
			// 申请加入战队成功
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_REQUEST_S);
			// 申请加入战队失败
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_REQUEST_FAIL);
			// 战长允许加入
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_ACCEPT_S);
			// 战长允许加入_失败
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_ACCEPT_FAIL);
			// 战长拒绝加入
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_REJECT_S);
			// 管理员批准加入
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_AGREE_S);
			// 批准加入_错误
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_AGREE_FAIL);
			// 管理员拒绝加入
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_DISAGREE_S);
			// 设置公告成功
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SET_DESC_S);
			// 退出战队_成功
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_QUIT_S);
			// 保存出战列表_成功
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_ELITE_S);
			// 保存出战列表_失败
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_ELITE_FAIL);
			// 邀请加入战队_成功
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_INVITE_S);
			// 邀请加入战队_失败
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_INVITE_FAIL);
			// 捐赠成功
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_CONTRIBUTE_S);
			// 捐赠失败
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_CONTRIBUTE_FAIL);
			// 战队成员发布的招募信息发生变化
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_RECRUIT);
			// 战长转让成功
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_TRANSFER_S);
			// 解散战队
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_DISBAND_S);
			// 开除战队成员失败
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_MEMBER_FIRE_FAIL);
			// 根据ID获取战报失败
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_LOOKFIGHT_FAIL);
			// 提示用户已经发布过
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_RECRUIT_SURE);
			// 战队升级信息
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_UP_GRADE_SUC);
			// 战队升级未成功返回
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_UP_GRADE_RETURN);
			// 捐献科技成功
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_UP_GRADE_SUC);
			// 捐献科技 未成功返回
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_UP_GRADE_RETURN);
			// 战队召唤奖励失败
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_REWARD_FAIL);
			// 战队重铸
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_TOWER_MAXCPID);
			// 战队召唤BOSS信息
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_BOSS_INFO);
			// 战队法阵信息
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_HELP_SUMMON_INFO);
			// 战队科技信息
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_INFO);
			// 离开战队 大厅处理
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_CLEAR);
			// 邀请加入战队
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_INVITE);
			// 批准加入战队
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_AGREE);
			// 拒绝加入战队
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_DISAGREE);
			// 转让战长
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_TRANSFER);
			// 解散战队
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_DISBAND);
			// 新成员加入战队
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_MEMBER_ADD);
			// 成员离开战队
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_MEMBER_DEL);
			// 申请加入
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_REQUEST);
			// 开除战队成员
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_MEMBER_FIRE);
			// 批准加入
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_ACCEPT);
			// 捐赠资源
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_CONTRIBUTE);
			// 查看战报历史
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_LOOKEVENT);
			// 设置公告
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SET_DESC);
			// 防守阵容
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_GUARD);
			// 队员信息刷新
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_MEMBER_REF);
			// 队员在线状态刷新
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_MEMBER_LINE);
			// 保存出战列表
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_ELITE);
			// 战队召唤奖励信息
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_REWARD_INFO);
			// 战队召唤奖励物品
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_REWARD_ITEM);
			// 挑战战队BOSS战斗结果
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_FIGHTING_INFO);
			// 战队升级领取团队资源
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_UP_GRADE);
			// 战队召唤邀请
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_SUMMON_INVIT);
			// 创建战队错误等级不足
			_list.Add(CMD_GAME.SUB_G_FIGHTTRAM_CS_FAIL);
			// 战队BOSS信息
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_INFO);
			// 战队BOSS战斗结果
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_FIGHT_INFO);
			// 战队BOSS战斗结果广播
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_FIGHT_RETURN);
			// 战队BOSS召唤信息
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_SUMMON);
			// 战队BOSS奖励信息
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_REWARD_INFO);
			// 战队协助战斗邀请
			_list.Add(CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_INVITE);
			return _list;
		}
	}

	/// <summary>
	/// Unity calls Start once, before the first Update, so the static instance is published only
	/// after the component is enabled in a scene.
	/// </summary>
	private void Start()
	{
		m_Instance = this;
	}

	private void Update()
	{
	}

	private void OnDestroy()
	{
		// Clears the static instance so it no longer points at this destroyed component.
		m_Instance = null;
	}
	
	// 搜寻战队
	private void SUB_G_FIGHTTEAM_LOOKRECRUIT(CMD_Net_Mes nm)
	{
		// Offset 0 means the whole payload is read as consecutive recruit records; the null check
		// below covers a payload that yields no array.
		CMD_G_FightTeamRecruit[] _list = Converter.Bytes2Structs<CMD_G_FightTeamRecruit>(nm.byteData, 0);
		XMap<long, System.ValueType> _dict = new XMap<long, System.ValueType>();
		if (_list != null) {
			foreach(CMD_G_FightTeamRecruit _data in _list) {
				// Records with clan ID 0 are dropped. Unlike SUB_G_FIGHTTEAM_LIST, there is no
				// duplicate-key check before Add.
				if(_data.dwFTID != 0)	_dict.Add(_data.dwFTID, _data);
			}
		}
		// Replaces the whole recruit map rather than merging, so entries from an earlier result do
		// not survive.
		ClanData.GlobalData[ClanData.SDIC.FT_RECRUIT] = _dict;
		MasterWnd.UpdateDisplay<ClanSeekRecruit>(_dict);
	}

	// 战队搜索
	private void SUB_G_FIGHTTEAM_LIST(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamInfo[] _list = Converter.Bytes2Structs<CMD_G_FightTeamInfo>(nm.byteData, 0);
		XMap<long, System.ValueType> _dict = new XMap<long, System.ValueType>();
		// The previous search map is read before it is replaced, so iIcon marks set on it can be
		// carried into the new list.
		XMap<long, System.ValueType> _dict2 = ClanData.GlobalData.GetDict(ClanData.SDIC.FT_SEARCH);
		if (_list != null) {
			foreach(CMD_G_FightTeamInfo _data in _list) {
				// foreach variables of a struct type are read-only, so a copy is taken for
				// editing.
				CMD_G_FightTeamInfo _data2 = _data;
				if(_data.dwFTID != 0) {
					if (_dict2.ContainsKey(_data.dwFTID)) {
						CMD_G_FightTeamInfo _find = (CMD_G_FightTeamInfo)_dict2[_data.dwFTID];
						// A non-zero iIcon from the old entry wins over the new one. For example,
						// if clan 7 had iIcon 1 and the fresh record for clan 7 has iIcon 0, the
						// stored entry keeps 1.
						if (_dict2 != null && _find.iIcon != 0) {
							_data2.iIcon = _find.iIcon;
						}
					}
					if(!_dict.ContainsKey(_data.dwFTID)) {
						_dict.Add(_data2.dwFTID, _data2);
					} else {
						// With a duplicated clan ID, the first record is kept and the later one is
						// only logged.
						Debug.LogError("[CLAN] The same FTID: " + _data2.dwFTID);
					}
				}
			}
		}
		ClanData.GlobalData[ClanData.SDIC.FT_SEARCH] = _dict;
		MasterWnd.UpdateDisplay<ClanSeekList>(_dict);
	}

	// 战队邀请列表
	private void SUB_G_FIGHTTEAM_INVITE_LIST(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamInfo[] _list = Converter.Bytes2Structs<CMD_G_FightTeamInfo>(nm.byteData, 0);
		XMap<long, System.ValueType> _dict = new XMap<long, System.ValueType>();
		if (_list != null) {
			foreach(CMD_G_FightTeamInfo _data in _list) {
				if(_data.dwFTID != 0)	_dict.Add(_data.dwFTID, _data);
			}
		}
		ClanData.GlobalData[ClanData.SDIC.FT_INVITTEBE] = _dict;
		// The main layout is refreshed before the invitation window, presumably so the invitation
		// count follows the map stored just above.
		MainUI.UpdateLayout(null);
		MasterWnd.UpdateDisplay<ClanSeekInvitation>(_dict);
	}

	// 创建战队成功
	private void SUB_G_FIGHTTEAM_CREATE_SUC(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_RetCode _data = Converter.Bytes2Struct<CMD_G_FightTeam_RetCode>(nm.byteData);
		CMD_G_MasterData _data2 = PlayerData.MyData.GetData<CMD_G_MasterData>(PlayerData.SDIC.MASTER);
		// On this reply, iCode carries the player's gold total after creating the clan, not an
		// error code. It is written into the master data and pushed out through
		// TownMain.SetMasterInfo.
		_data2.iGold = (int)_data.iCode;
		TownMain.SetMasterInfo(_data2);
	}

	// 创建战队失败
	private void SUB_G_FIGHTTEAM_CREATE_FAIL(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_RetCode _data = Converter.Bytes2Struct<CMD_G_FightTeam_RetCode>(nm.byteData);
		// A cooldown error gets a toast with the remaining time. Every other code falls through to
		// the plain error-text lookup.
		if (_data.iCode == (int)ClanErrTx.FT_CD_ADD) {
			CMD_G_CooldownData _cd = PlayerData.MyData.GetData<CMD_G_CooldownData>(PlayerData.SDIC.CD, (long)ClanData.CDID);
			// Remaining seconds are the stored cooldown end minus the current time, both in the
			// total-seconds scale that GlobalMethod.CalcTotalSeconds uses.
			long _left = _cd.leftTime - GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
			System.Text.StringBuilder _sb = new System.Text.StringBuilder();
			// The comparisons are strict. For example, 3725 s gives 1 hour, then 125 s gives 2
			// minutes, then 5 seconds. Exactly 3600 s skips the hour part and shows 60 minutes and
			// 0 seconds.
			if (_left > 3600) {
				_sb.Append(UILabelEx.Format("{0}小时", _left / 3600));
				_left = _left % 3600;
			}
			if (_left > 60) {
				_sb.Append(UILabelEx.Format("{0}分", _left / 60));
				_left = _left % 60;
			}
			// The seconds part is always appended, even when it is zero or negative.
			_sb.Append(UILabelEx.Format("{0}秒", _left));
			Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[(int)ClanErrTx.FT_CD_ADD]) + _sb.ToString(),
			           null, "DynamicPrefabs/UIToast/Toast");
		} else {
			Toast.Error<int>(GSTR.dictClanErrorTxt, _data.iCode);
		}
	}

	// 申请加入战队成功
	private void SUB_G_FIGHTTEAM_REQUEST_S(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_Browse _data = Converter.Bytes2Struct<CMD_G_FightTeam_Browse>(nm.byteData);
		XMap<long, System.ValueType> _dict = ClanData.GlobalData.GetDict(ClanData.SDIC.FT_RECRUIT);
		XMap<long, System.ValueType> _dict2 = ClanData.GlobalData.GetDict(ClanData.SDIC.FT_SEARCH);
		// Both lookups use the dwUserID field of the reply as the key. The updated entry is
		// written back under its own dwFTID.
		if (_dict.ContainsKey(_data.dwUserID)) {
			CMD_G_FightTeamRecruit _find = (CMD_G_FightTeamRecruit)_dict[(long)_data.dwUserID];
			// iIcon 1 marks the entry in the lists; SUB_G_FIGHTTEAM_LIST carries it over and
			// SUB_G_FIGHTTEAM_AGREE resets it to 0.
			_find.iIcon = 1;
			_dict[(long)_find.dwFTID] = _find;
			MasterWnd.UpdateDisplay<ClanSeekRecruit>(_dict);
		}
		if (_dict2.ContainsKey(_data.dwUserID)) {
			CMD_G_FightTeamInfo _find = (CMD_G_FightTeamInfo)_dict2[(long)_data.dwUserID];
			_find.iIcon = 1;
			_dict2[(long)_find.dwFTID] = _find;
			// The search-list window is given only the single changed entry, whereas the recruit
			// window above gets the whole map.
			MasterWnd.UpdateDisplay<ClanSeekList>(_find);
		}
		Toast.Show("申请已发送", null, "DynamicPrefabs/UIToast/Toast");
	}

	// 申请加入战队失败
	private void SUB_G_FIGHTTEAM_REQUEST_FAIL(CMD_Net_Mes nm)
	{
		// The payload has the same return-code layout, so the cooldown formatting and error lookup
		// are shared.
		SUB_G_FIGHTTEAM_CREATE_FAIL(nm);	// compatible with similar errors
	}
	
	// 战长允许加入
	private void SUB_G_FIGHTTEAM_ACCEPT_S(CMD_Net_Mes nm)
	{
		// Same as SUB_G_FIGHTTEAM_BASE
		SUB_G_FIGHTTEAM_BASE(nm);
		// SUB_G_FIGHTTEAM_BASE has just created or refreshed MyData, so INFO is present when the
		// clan name is read here.
		CMD_G_FightTeamBase _db = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		Toast.Show("你加入了战队[00FF00]" + _db.cFightTeamName + "[-]",
		           null, "DynamicPrefabs/UIToast/Toast");
		// After joining, all pending invitations are dropped and the layout is refreshed to match.
		ClanData.GlobalData[ClanData.SDIC.FT_INVITTEBE] = null;
		MainUI.UpdateLayout(null);
	}
	
	// 战长允许加入_失败
	private void SUB_G_FIGHTTEAM_ACCEPT_FAIL(CMD_Net_Mes nm)
	{
		// Shares the failure handling of SUB_G_FIGHTTEAM_CREATE_FAIL because the payload is a
		// return code.
		SUB_G_FIGHTTEAM_CREATE_FAIL(nm);	// compatible with similar errors
	}
	
	// 战长拒绝加入
	private void SUB_G_FIGHTTEAM_REJECT_S(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_Browse _data = Converter.Bytes2Struct<CMD_G_FightTeam_Browse>(nm.byteData);
		// Clears only the invitation keyed by the ID in the reply and leaves the rest of the
		// invitation map in place.
		ClanData.GlobalData[ClanData.SDIC.FT_INVITTEBE, (long)_data.dwUserID] = null;
		MainUI.UpdateLayout(null);
		MasterWnd.UpdateDisplay<ClanSeekInvitation>(
			ClanData.GlobalData.GetDict(ClanData.SDIC.FT_INVITTEBE));
	}
	
	// 搜索战队
	private void SUB_G_FIGHTTEAM_SEARCH(CMD_Net_Mes nm)
	{
		// An empty payload means no clan matched. A non-empty one is decoded as exactly one clan
		// record.
		if (nm.byteData.Length > 0) {
			CMD_G_FightTeamInfo _data = Converter.Bytes2Struct<CMD_G_FightTeamInfo>(nm.byteData);
			XMap<long, System.ValueType> _dict = new XMap<long, System.ValueType>();
			_dict.Add(_data.dwFTID, _data);
			// The single result replaces the whole search map, so marks set on the earlier search
			// list are not carried over.
			ClanData.GlobalData[ClanData.SDIC.FT_SEARCH] = _dict;
			MasterWnd.UpdateDisplay<ClanSeekList>(_dict);
		} else {
			Toast.Show("没有找到战队!", null, "DynamicPrefabs/UIToast/Toast");
		}
	}
	
	// 科技研究结果
	private void SUB_G_FIGHTTEAM_SCIENCE_INFO(CMD_Net_Mes nm)
	{
		// Forwards the message under MAIN_G_ENTER_ENV, so the handler registered for that main
		// command does the actual parsing.
		MasterMessage.Parse(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_INFO, nm);
	}
	
	// 离开战队 大厅处理
	private void SUB_G_FIGHTTEAM_CLEAR(CMD_Net_Mes nm)
	{
		// Guarded because this can arrive when the player has no clan. It clears the alert,
		// resource and reward caches but keeps INFO and MEMBERS.
		if (ClanData.MyData != null) {
			ClanData.MyData[ClanData.SDIC.ALERT] = null;
			ClanData.MyData[ClanData.SDIC.RESOURCES] = null;
			ClanData.MyData[ClanData.SDIC.REWARDITEMS] = null;
			ClanData.MyData[ClanData.SDIC.TIMEBOSSITEM] = null;
		}
	}
	
	// 大厅发送的战队信息
	private void SUB_G_FIGHTTEAM_BASE(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamBase _data = Converter.Bytes2Struct<CMD_G_FightTeamBase>(nm.byteData);
		// MyData is created on the first base record. Later records only overwrite INFO inside the
		// existing instance.
		if (ClanData.MyData == null) {
			ClanData.MyData = new ClanData(_data.dwFTID, false, 600f);
		}
		ClanData.MyData[ClanData.SDIC.INFO] = _data;
		// If a clan window is on screen, the clan info window is opened afresh. Otherwise the
		// member list is requested once, unless MEMBERS is already cached.
		if (MasterWnd.Wnd is ClanWndBase) {
			MasterWnd.CreateNew("WndClanInfo", null, null);
		} else if (!ClanData.MyData.hasData(ClanData.SDIC.MEMBERS)) {
			ClanEventSender.Sender.SendClanListMember();
		}
		// Runs in every case so the door building matches the new clan membership.
		BuildingModel.SDoorUpdateState();
	}

	// 所有战队成员
	private void SUB_G_FIGHTTEAM_MEMBER(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamMember[] _list = Converter.Bytes2Structs<CMD_G_FightTeamMember>(nm.byteData, 0);
		XMap<long, System.ValueType> _dict = new XMap<long, System.ValueType>();
		uint _fTID = 0;
		// An empty or null list leaves the stored member map unchanged, but the windows below are
		// still refreshed with the empty map.
		if (_list != null && _list.Length > 0) {
			foreach(CMD_G_FightTeamMember _data in _list) {
				if(_data.dwUserID == 0) continue;
				// The clan instance is chosen by the first record that has a non-zero user ID;
				// records with user ID 0 are skipped entirely.
				if (_fTID == 0) _fTID = _data.dwFTID;
				Debug.Log("FTMember: " + _data.dwFTID + ", " + _data.dwUserID + ", " + _data.iStatus);
				_dict.Add(_data.dwUserID, _data);
			}
			// Stored through GetInstance with that clan ID, not necessarily MyData, so a member
			// list for another clan lands in its own instance.
			ClanData.GetInstance(_fTID)[ClanData.SDIC.MEMBERS] = _dict;
		}
		MasterWnd.UpdateDisplay<ClanViewInfo>(_dict);
		MasterWnd.UpdateDisplay<ClanViewManage>(_dict);
		WndBase.UpdateDisplay<WndInvite>(null);
		// The social window's team page is refreshed too, since it shows the same members.
		SocialWnd.UpdateDisplayEx("WndSocial", SocialType.Team);
	}

	// 战队申请列表
	private void SUB_G_FIGHTTEAM_PLAY_LIST(CMD_Net_Mes nm)
	{
		CMD_G_PlayerData[] _list = Converter.Bytes2Structs<CMD_G_PlayerData>(nm.byteData, 0);
		XMap<long, System.ValueType> _dict = new XMap<long, System.ValueType>();
		if (_list != null) {
			foreach(CMD_G_PlayerData _data in _list) {
				// Applicants with player ID 0 are dropped. MyData is used without a null check, so
				// the player is expected to be in a clan when this arrives.
				if(_data.dwPlayerID != 0)	_dict.Add(_data.dwPlayerID, _data);
			}
		}
		ClanData.MyData[ClanData.SDIC.PLAYERS] = _dict;
		ClanViewManage _cvm = MasterWnd.Wnd as ClanViewManage;
		// The manage window redraws its dialog only if it is the current window.
		if (_cvm) _cvm.UpdateDialog();
	}

	// 战队成员申请列表
	private void SUB_G_FIGHTTEAM_REQ_LIST(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamMember[] _list = Converter.Bytes2Structs<CMD_G_FightTeamMember>(nm.byteData, 0);
		XMap<long, System.ValueType> _dict = new XMap<long, System.ValueType>();
		if (_list != null) {
			foreach(CMD_G_FightTeamMember _data in _list) {
				if(_data.dwUserID != 0)	_dict.Add(_data.dwUserID, _data);
			}
		}
		ClanData.MyData[ClanData.SDIC.REQUEST] = _dict;
		MainUI.UpdateLayout(null);
		ClanViewManage _cvm = MasterWnd.Wnd as ClanViewManage;
		if (_cvm) _cvm.UpdateDialog();
	}

	// 战队事件
	private void SUB_G_FIGHTTEAM_LOOKEVENT_S(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamEventLog[] _list = Converter.Bytes2Structs<CMD_G_FightTeamEventLog>(nm.byteData, 0);
		XMap<long, System.ValueType> _dict = new XMap<long, System.ValueType>();
		if (_list != null) {
			for(int _i=0; _i<_list.Length; _i++) {
				// Entries are keyed by their array position and skipped when lDate is 0, so keys
				// can have gaps. For example, [a, empty, b] gives keys 0 and 2.
				if(_list[_i].lDate != 0)	_dict.Add((long)_i, _list[_i]);
			}
		}
		ClanData.MyData[ClanData.SDIC.EVENT] = _dict;
		MasterWnd.UpdateDisplay<ClanViewEventLog>(_dict);
	}
	
	// 管理员批准加入
	private void SUB_G_FIGHTTEAM_AGREE_S(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_Browse _data = Converter.Bytes2Struct<CMD_G_FightTeam_Browse>(nm.byteData);
		// The applicant handled by the manager is removed from the pending request map; the layout
		// and manage dialog then follow it.
		ClanData.MyData[ClanData.SDIC.REQUEST, (long)_data.dwUserID] = null;
		MainUI.UpdateLayout(null);
		ClanViewManage _cvm = MasterWnd.Wnd as ClanViewManage;
		if (_cvm) _cvm.UpdateDialog();
		Debug.Log("Clan Agree Player: " + _data.dwUserID);
	}

	// 批准加入_错误
	private void SUB_G_FIGHTTEAM_AGREE_FAIL(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_RetCode _data = Converter.Bytes2Struct<CMD_G_FightTeam_RetCode>(nm.byteData);
		// iCode indexes the clan error-text table, and the entry is passed through UILabelEx.Get
		// for localisation.
		Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[_data.iCode]), null, "DynamicPrefabs/UIToast/Toast");
	}
	
	// 管理员拒绝加入
	private void SUB_G_FIGHTTEAM_DISAGREE_S(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_Browse _data = Converter.Bytes2Struct<CMD_G_FightTeam_Browse>(nm.byteData);
		// Same removal as SUB_G_FIGHTTEAM_AGREE_S; only the log text differs.
		ClanData.MyData[ClanData.SDIC.REQUEST, (long)_data.dwUserID] = null;
		MainUI.UpdateLayout(null);
		ClanViewManage _cvm = MasterWnd.Wnd as ClanViewManage;
		if (_cvm) _cvm.UpdateDialog();
		Debug.Log("Clan Disagree Player: " + _data.dwUserID);
	}
	
	// 设置公告成功
	private void SUB_G_FIGHTTEAM_SET_DESC_S(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_Announce_Suc _data = Converter.Bytes2Struct<CMD_G_FightTeam_Announce_Suc>(nm.byteData);
		// Read-modify-write of INFO. Only the description changes, and the record must be stored
		// back for the change to take effect.
		CMD_G_FightTeamBase _info = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		_info.cDescription = _data.cAnnounce;
		ClanData.MyData[ClanData.SDIC.INFO] = _info;
		Toast.Show(UILabelEx.Get("设置成功"), null, "DynamicPrefabs/UIToast/Toast");
		MasterWnd.UpdateDisplay<ClanViewInfo>(null);
	}
	
	// 退出战队_成功
	private void SUB_G_FIGHTTEAM_QUIT_S(CMD_Net_Mes nm)
	{
		// Your member report will be sent eariler than this CMD
		CMD_G_FightTeamBase _data = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		// The clan name is read before Clean, because MyData is then set to null and its data is
		// no longer reachable.
		ClanData.MyData.Clean();
		ClanData.MyData = null;
		// Closes the current window whatever its type, unlike SUB_G_FIGHTTEAM_MEMBER_FIRE, which
		// checks for a clan window first.
		MasterWnd.Wnd.OnButtonExit(null);
		Toast.Show("你退出了战队[00FF00]" + _data.cFightTeamName + "[-]",
		           null, "DynamicPrefabs/UIToast/Toast");
		BuildingModel.SDoorUpdateState();
	}
	
	// 保存出战列表_成功
	private void SUB_G_FIGHTTEAM_ELITE_S(CMD_Net_Mes nm)
	{
		// The payload has the same layout as the elite-list update, so that handler stores the
		// list and this one only adds the toast.
		SUB_G_FIGHTTEAM_ELITE(nm);
		Toast.Show(UILabelEx.Get("出战设置成功"), null, "DynamicPrefabs/UIToast/Toast");
	}
	
	// 保存出战列表_失败
	private void SUB_G_FIGHTTEAM_ELITE_FAIL(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_RetCode _data = Converter.Bytes2Struct<CMD_G_FightTeam_RetCode>(nm.byteData);
		// Error code lookup as in the other failure handlers.
		Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[_data.iCode]), null, "DynamicPrefabs/UIToast/Toast");		
	}
	
	// 邀请加入战队_成功
	private void SUB_G_FIGHTTEAM_INVITE_S(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_Browse _data = Converter.Bytes2Struct<CMD_G_FightTeam_Browse>(nm.byteData);
		CMD_G_PlayerData _player = new CMD_G_PlayerData();
		// The invited player is looked up first among friends and then among the clan's player
		// list. The status flag is set in whichever one holds the entry.
		if (PlayerData.MyData.tryGetData<CMD_G_PlayerData>(PlayerData.SDIC.FRIENDS, (long)_data.dwUserID, out _player)) {
			// SetStatus edits the struct copy through ref; the next line writes the copy back,
			// because changing it alone does not change the stored entry.
			ClientData.SetStatus(ClientStat.INVITED, ref _player.iF_Status);
			PlayerData.MyData[PlayerData.SDIC.FRIENDS, (long)_player.dwPlayerID] = _player;
		} else if (ClanData.MyData.tryGetData<CMD_G_PlayerData>(ClanData.SDIC.PLAYERS, (long)_data.dwUserID, out _player)) {
			ClientData.SetStatus(ClientStat.INVITED, ref _player.iF_Status);
			ClanData.MyData[ClanData.SDIC.PLAYERS, (long)_player.dwPlayerID] = _player;
		} else return;	//neither manager nor player list will show this player
		// Reached only when one of the two lookups succeeded.
		Toast.Show(UILabelEx.Get("已成功发出邀请"), null, "DynamicPrefabs/UIToast/Toast");
		ClanViewManage _cvm = MasterWnd.Wnd as ClanViewManage;
		if (_cvm) _cvm.UpdateDialog();
	}
	
	// 邀请加入战队_失败
	private void SUB_G_FIGHTTEAM_INVITE_FAIL(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_RetCode _data = Converter.Bytes2Struct<CMD_G_FightTeam_RetCode>(nm.byteData);
		// Error code lookup as in the other failure handlers.
		Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[_data.iCode]), null, "DynamicPrefabs/UIToast/Toast");
	}
	
	// 捐赠成功
	private void SUB_G_FIGHTTEAM_CONTRIBUTE_S(CMD_Net_Mes nm)
	{
		// Ignored, COmmand will be transmited from chat server
	}
	
	// 捐赠失败
	private void SUB_G_FIGHTTEAM_CONTRIBUTE_FAIL(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_RetCode _data = Converter.Bytes2Struct<CMD_G_FightTeam_RetCode>(nm.byteData);
		// Error code lookup as in the other failure handlers.
		Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[_data.iCode]), null, "DynamicPrefabs/UIToast/Toast");
	}
		
	// 战队升级未成功返回
	private void SUB_G_FIGHTTEAM_UP_GRADE_RETURN(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamUpGradeReturn _data = Converter.Bytes2Struct<CMD_G_FightTeamUpGradeReturn>(nm.byteData);
		// One specific error opens the upgrade dialog's boss check instead of showing a toast; any
		// other code is shown as text.
		if (_data.iErrorID == (int)ENUM_FightTeamFail.FT_UPGRADE_EXP_INVIT) {
			// Opens the upgrade dialog's boss check for this case.
			ClanDlgFightTeamUpgrade.CheckFightTeamBoss(true, 1);
		} else {
			Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[_data.iErrorID]), null, "DynamicPrefabs/UIToast/Toast");
		}
	}

	/// <summary>
	/// Replaces the whole INFO record with the one in the payload, then announces the new grade.
	/// SUB_G_FIGHTTEAM_UP_GRADE reuses it for the same payload layout.
	/// </summary>
	private void SUB_G_FIGHTTEAM_UP_GRADE_SUC(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamBase _data = Converter.Bytes2Struct<CMD_G_FightTeamBase>(nm.byteData);
		ClanData.MyData[ClanData.SDIC.INFO] = _data;
		Toast.Show("你的战队升到了" + _data.iGrade + "级！", null, "DynamicPrefabs/UIToast/Toast");
		MasterWnd.UpdateDisplay<ClanViewInfo>(null);
	}
	
	// 战队科技升级信息
	private void SUB_G_FIGHTTEAM_SCIENCE_UP_GRADE_SUC(CMD_Net_Mes nm)
	{
		// 战队科技升级结果
		CMD_G_FightTeamScienceUpGradeSuc _data = Converter.Bytes2Struct<CMD_G_FightTeamScienceUpGradeSuc>(nm.byteData);
		// The member's contribution is overwritten with the server's total, and the member record
		// is written back into the MEMBERS map.
		XMap<long, System.ValueType> _dict = ClanData.MyData.GetDict(ClanData.SDIC.MEMBERS);
		CMD_G_FightTeamMember _member = ClanData.MyData.GetData<CMD_G_FightTeamMember>(ClanData.SDIC.MEMBERS, _data.dwUserID);
		_member.iContribution = (int)_data.iContribution;
		_dict[_member.dwUserID] = _member;
		// Only a successful result raises the stored science grade by one. An in-progress result
		// just refreshes the science window.
		if (_data.iScienceStatus == (int)ENUM_FightTeamScienceState.FT_SCIENCE_STATE_SUC) {
			NumberScience _science = PlayerData.MyData.GetData<NumberScience>(PlayerData.SDIC.SCIENCE_INFO, _data.iScienceID);
			// If the stored entry has iScienceID 0, the ID is taken from the message so the
			// write-back below uses the right key.
			if (_science.iScienceID == 0) {
				_science.iScienceID = (int)_data.iScienceID;
			}
			++_science.iScienceGrade;
			PlayerData.MyData[PlayerData.SDIC.SCIENCE_INFO, _science.iScienceID] = _science;
			MasterWnd.UpdateDisplay<ClanViewScience>(_science);
		} else if (_data.iScienceStatus == (int)ENUM_FightTeamScienceState.FT_SCIENCE_STATE_UPGRADEING) {
			MasterWnd.UpdateDisplay<ClanViewScience>(null);
		}
		// Always runs, so the status code is also passed to the error-toast helper on success.
		Toast.Error<int>(GSTR.dictClanErrorTxt, _data.iScienceStatus);
	}
	
	private void SUB_G_FIGHTTEAM_SCIENCE_UP_GRADE_RETURN(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamScienceUpGradeReturn _data = Converter.Bytes2Struct<CMD_G_FightTeamScienceUpGradeReturn>(nm.byteData);
		// Error code lookup as in the other failure handlers.
		Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[_data.iErrorID]), null, "DynamicPrefabs/UIToast/Toast");
	}

	// 战队召唤奖励失败
	private void SUB_G_FIGHTTEAM_SUMMON_REWARD_FAIL(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamSummonRewardFail _data = Converter.Bytes2Struct<CMD_G_FightTeamSummonRewardFail>(nm.byteData);
		// Error code lookup as in the other failure handlers.
		Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[_data.iErrorID]), null, "DynamicPrefabs/UIToast/Toast");
	}
	
	// 战队重铸
	private void SUB_G_FIGHTTEAM_TOWER_MAXCPID(CMD_Net_Mes nm)
	{
	}

	// 根据ID获取战报失败
	private void SUB_G_FIGHTTEAM_LOOKFIGHT_FAIL(CMD_Net_Mes nm)
	{
		// The payload is not read; a fixed message is shown.
		Toast.Show("没有找到战报", null, "DynamicPrefabs/UIToast/Toast");
	}
	
	// 战队成员发布的招募信息发生变化
	private void SUB_G_FIGHTTEAM_RECRUIT(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_RetCode _data = Converter.Bytes2Struct<CMD_G_FightTeam_RetCode>(nm.byteData);
		CMD_G_MasterData _data2 = PlayerData.MyData.GetData<CMD_G_MasterData>(PlayerData.SDIC.MASTER);
		// The reply's iCode carries the player's diamond count, as the inline note says.
		_data2.iDiamond = (int)_data.iCode;	// 玩家当前钻石
		// Pushes the new diamond count to the town display.
		TownMain.SetMasterInfo(_data2);
		Toast.Show("发布招募成功!", null, "DynamicPrefabs/UIToast/Toast");
	}
	// 提示用户已经发布过
	private void SUB_G_FIGHTTEAM_RECRUIT_SURE(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_Recruit _data = Converter.Bytes2Struct<CMD_G_FightTeam_Recruit>(nm.byteData);
		// The text holds '&'-separated fields (title, body and two button labels). The chosen
		// answer is sent to SendRecruitmentSure on the sender's object, together with the decoded
		// recruit record.
		MessageBox.Show(MessageBox.MB.CONFIRM,"提示&招募信息仍未过期，需要重新发布吗？&重新发布&不发布", ClanEventSender.Sender.gameObject, "SendRecruitmentSure", _data);
	}

	// 战长转让成功
	private void SUB_G_FIGHTTEAM_TRANSFER_S(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamBase _info = Converter.Bytes2Struct<CMD_G_FightTeamBase>(nm.byteData);
		// The record is stored in the instance for the clan ID it carries, and the new leader's
		// name is taken from cBossName.
		ClanData.GetInstance(_info.dwFTID)[ClanData.SDIC.INFO] = _info;
		MasterWnd.UpdateDisplay<ClanWndView>(null);
		Toast.Show("[00FF00]" + _info.cBossName + "[-]成为了战队队长",
		           null, "DynamicPrefabs/UIToast/Toast");
	}
	
	// 开除战队成员失败
	private void SUB_G_FIGHTTEAM_MEMBER_FIRE_FAIL(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_RetCode _data = Converter.Bytes2Struct<CMD_G_FightTeam_RetCode>(nm.byteData);
		// Error code lookup as in the other failure handlers.
		Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[_data.iCode]), null, "DynamicPrefabs/UIToast/Toast");
	}
	
	// 解散战队
	private void SUB_G_FIGHTTEAM_DISBAND_S(CMD_Net_Mes nm)
	{
		// The clan window is closed before MyData is cleared, so it is not left showing a clan
		// that is gone.
		if (MasterWnd.Wnd is ClanWndBase) {
			MasterWnd.Wnd.OnButtonExit(null);
		}
		// The clan name is read before Clean and before MyData is set to null.
		CMD_G_FightTeamBase _info = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		Toast.Show("战队[00FF00]" + _info.cFightTeamName + "[-]已经解散了",
		           null, "DynamicPrefabs/UIToast/Toast");
		ClanData.MyData.Clean();
		ClanData.MyData = null;
		BuildingModel.SDoorUpdateState();
	}
	
	// 战队召唤BOSS信息
	private void SUB_G_FIGHTTEAM_SUMMON_BOSS_INFO(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamHelpSummonInfo _info = Converter.Bytes2Struct<CMD_G_FightTeamHelpSummonInfo>(nm.byteData);
		// A zero boss index means the summon failed and iErrorID holds the reason. Otherwise the
		// summon record becomes the clan alert.
		if (_info.iBossIndex != 0) {
			ClanData.MyData[ClanData.SDIC.ALERT] = _info;
			// The player who summoned opens the fight window directly. Every other member gets a
			// toast, and any open clan window is refreshed.
			if (_info.dwUserID == PlayerData.MyData.UserID) {
				ClanRelicFight.Create(false);
			} else {
				Toast.Show(UILabelEx.Get("战队BOSS已经被召唤！"),
				           null, "DynamicPrefabs/UIToast/Toast");
				MasterWnd.UpdateDisplay<ClanWndBase>(_info);
			}
		} else {
			Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[_info.iErrorID]),
			           null, "DynamicPrefabs/UIToast/Toast");
		}
	}

	// 战队法阵信息
	private void SUB_G_FIGHTTEAM_HELP_SUMMON_INFO(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamHelpSummonInfo _info = Converter.Bytes2Struct<CMD_G_FightTeamHelpSummonInfo>(nm.byteData);
		ClanRelicFight _rf = MasterWnd.Wnd as ClanRelicFight;
		// A zero first helper slot means the summoning circle was dissolved. The alert is cleared
		// and the fight window is closed if it is open.
		if (_info.dwHelpSummonID[0] == 0) {
			ClanData.MyData[ClanData.SDIC.ALERT] = null;
			if (_rf) MasterWnd.CloseCurWnd();
			Toast.Show(UILabelEx.Get("召唤法阵解散了"), null, "DynamicPrefabs/UIToast/Toast");
		} else {
			// The server's code is saved before iErrorID is overwritten with
			// FT_SUMMON_ALREADY_EXIT for the stored alert. Later checks use the saved code, but
			// the toast in the last branch reads the overwritten field.
			ENUM_FightTeamFail _err = (ENUM_FightTeamFail)_info.iErrorID;
			_info.iErrorID = (int)ENUM_FightTeamFail.FT_SUMMON_ALREADY_EXIT;
			if (_info.iBossIndex != 0) {
				ClanData.MyData[ClanData.SDIC.ALERT] = _info;
			}
			// The player's own leave notice takes priority. Otherwise, with a live boss, an open
			// fight window gets the new helper list, or the summoner opens one.
			if (_err == ENUM_FightTeamFail.FT_SUMMON_LEAVE_SUC && _info.dwUserID == PlayerData.MyData.UserID) {
				Toast.Show(UILabelEx.Get("您离开了召唤法阵"),
				           null, "DynamicPrefabs/UIToast/Toast");
			} else if (_info.iBossIndex != 0) {
				if (_rf) {
					_rf.UpdateDisplay(_info.dwHelpSummonID);
				} else if (_info.dwUserID == PlayerData.MyData.UserID) {
					ClanRelicFight.Create(false);
				}
			} else {
				Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[_info.iErrorID]),
				           null, "DynamicPrefabs/UIToast/Toast");
			}
		}
	}

	// 战队召唤奖励信息
	private void SUB_G_FIGHTTEAM_SUMMON_REWARD_INFO(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamSummonRewardInfo _info = Converter.Bytes2Struct<CMD_G_FightTeamSummonRewardInfo>(nm.byteData);
		Debug.Log("ClanBoss Reward: " + _info.dwUserID + "->" + _info.iChestIndex);
		if (_info.dwUserID == PlayerData.MyData.UserID) {
			CMD_G_MasterData _mine = PlayerData.MyData.GetData<CMD_G_MasterData>(PlayerData.SDIC.MASTER);
			// SetDataByType applies each reward to the master data and returns a value that
			// replaces the reward number, before the totals are pushed with SetMasterInfo.
			_info.Res.iResNum0 = TownMain.SetDataByType(_info.Res.iResType0, _info.Res.iResNum0, ref _mine);
			_info.Res.iResNum1 = TownMain.SetDataByType(_info.Res.iResType1, _info.Res.iResNum1, ref _mine);
			_info.Res.iResNum2 = TownMain.SetDataByType(_info.Res.iResType2, _info.Res.iResNum2, ref _mine);
			_info.Res.iResNum3 = TownMain.SetDataByType(_info.Res.iResType3, _info.Res.iResNum3, ref _mine);
			TownMain.SetMasterInfo(_mine);
			// The four reward slots are summed per resource type. For example, if slots 0 and 1
			// share a type with amounts 5 and 3, that type gains 8 in one pass of the loop below.
			XMap<int, int> _resNum = MasterData.ResetPlayerRes();
			_resNum[_info.Res.iResType0] += _info.Res.iResNum0;
			_resNum[_info.Res.iResType1] += _info.Res.iResNum1;
			_resNum[_info.Res.iResType2] += _info.Res.iResNum2;
			_resNum[_info.Res.iResType3] += _info.Res.iResNum3;
			foreach(KeyValuePair<int, int> _kv in _resNum) {
				if (_kv.Value != 0) {
					// Non-zero totals are added onto the clan's cached RESOURCES values, keyed by
					// resource type.
					int _val = ClanData.MyData.GetData<int>(ClanData.SDIC.RESOURCES, _kv.Key);
					ClanData.MyData[ClanData.SDIC.RESOURCES, _kv.Key] = _val + _kv.Value;
					Debug.Log("BOSS RES:"+GWord.dictResType[_kv.Key]+":"+_kv.Value);
				}
			}
			MasterWnd.UpdateDisplay<ClanRelicReward>(_info);
		}
	}

	// 战队召唤奖励物品
	private void SUB_G_FIGHTTEAM_SUMMON_REWARD_ITEM(CMD_Net_Mes nm)
	{
		FightTeamSummonItem[] _list = Converter.Bytes2Structs<FightTeamSummonItem>(nm.byteData,0);
		if (_list != null && _list.Length > 0) {
			foreach(FightTeamSummonItem _item in _list){
				// Items are keyed by chest index, so a later item for the same chest overwrites
				// the earlier one.
				ClanData.MyData[ClanData.SDIC.REWARDITEMS, _item.iChestIndex] = _item;
				Debug.Log("BOSS ITEM: " + _item.dwUserID + ", " + _item.iChestIndex
				          + ", " + _item.iItemID +"," + _item.iCount);
			}
			// The window is refreshed only when the payload contained at least one item.
			MasterWnd.UpdateDisplay<ClanRelicReward>(_list);
		}
	}

	// 邀请加入战队
	private void SUB_G_FIGHTTEAM_INVITE(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamInfo _data = Converter.Bytes2Struct<CMD_G_FightTeamInfo>(nm.byteData);
		// The invitation is appended only if an invitation map already exists. Otherwise just the
		// layout and window are refreshed.
		XMap<long, System.ValueType> _dict = ClanData.GlobalData[ClanData.SDIC.FT_INVITTEBE] as XMap<long, System.ValueType>;
		if (_dict != null) {
			_dict.Add(_data.dwFTID, _data);
		}
		MainUI.UpdateLayout(null);
		MasterWnd.UpdateDisplay<ClanSeekInvitation>(_dict);
		MessageBox _mb = PopupWnd.Instance as MessageBox;
		// No second popup is shown if a clan invitation box is already open, judged by its title.
		// Accepting calls SendServedClan with the player's game ID and the inviting clan ID. The
		// inviter's name comes from the first member slot.
		if(_mb == null || _mb.Title != "战队邀请")	MessageBox.Show(MessageBox.MB.CONFIRM,"战队邀请&[00ff00]"+_data.cMember[0].cName+"[-]邀请你加入[FFEEAC]"+_data.cFightTeamName+"[-]战队&加入&拒绝", ClanEventSender.Sender.gameObject, "SendServedClan", new CMD_G_FightTeam_Served() { dwUserID = PlayerInfo.m_dwGameID,dwFTID = _data.dwFTID});
	}

	// 批准加入战队
	private void SUB_G_FIGHTTEAM_AGREE(CMD_Net_Mes nm)
	{
		// Same as SUB_G_FIGHTTEAM_BASE
		SUB_G_FIGHTTEAM_BASE(nm);
		// Clear flags
		XMap<long, System.ValueType> _dict1 = ClanData.GlobalData.GetDict(ClanData.SDIC.FT_RECRUIT);
		// After joining, the request marks (iIcon) set by SUB_G_FIGHTTEAM_REQUEST_S are cleared in
		// the recruit and search lists. New maps are built because struct values cannot be edited
		// while iterating Values.
		XMap<long, System.ValueType> _dest1 = new XMap<long, System.ValueType>();
		foreach(CMD_G_FightTeamRecruit _it in _dict1.Values) {
			CMD_G_FightTeamRecruit _data = _it;
			_data.iIcon = 0;
			_dest1.Add(_data.dwFTID, _data);
		}
		ClanData.GlobalData[ClanData.SDIC.FT_RECRUIT] = _dest1;

		// The same reset is applied to the search list.
		_dict1 = ClanData.GlobalData.GetDict(ClanData.SDIC.FT_SEARCH);
		_dest1 = new XMap<long, System.ValueType>();
		foreach(CMD_G_FightTeamInfo _it in _dict1.Values) {
			CMD_G_FightTeamInfo _data = _it;
			_data.iIcon = 0;
			_dest1.Add(_data.dwFTID, _data);
		}
		ClanData.GlobalData[ClanData.SDIC.FT_SEARCH] = _dest1;
	}

	// 拒绝加入战队
	private void SUB_G_FIGHTTEAM_DISAGREE(CMD_Net_Mes nm)
	{
		// Only the clan name from the payload is used, for the rejection toast.
		CMD_G_FightTeamMember_Disagree _data = Converter.Bytes2Struct<CMD_G_FightTeamMember_Disagree>(nm.byteData);
		Toast.Show("你的加入战队[00FF00]" + _data.cFightTeamName + "[-]的申请被拒绝了",
		           null, "DynamicPrefabs/UIToast/Toast");
	}
	
	// 转让战长
	private void SUB_G_FIGHTTEAM_TRANSFER(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamBase _info = Converter.Bytes2Struct<CMD_G_FightTeamBase>(nm.byteData);
		// Same handling as SUB_G_FIGHTTEAM_TRANSFER_S: INFO is replaced in that clan's instance
		// and the new leader is announced.
		ClanData.GetInstance(_info.dwFTID)[ClanData.SDIC.INFO] = _info;
		MasterWnd.UpdateDisplay<ClanWndView>(null);
		Toast.Show("[00FF00]" + _info.cBossName + "[-]成为了战队队长",
		           null, "DynamicPrefabs/UIToast/Toast");
	}
	
	// 新成员加入战队
	private void SUB_G_FIGHTTEAM_MEMBER_ADD(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamMember _member = Converter.Bytes2Struct<CMD_G_FightTeamMember>(nm.byteData);
		// A member already in the map is ignored, so a repeated notice does not raise nMember
		// twice.
		if (ClanData.MyData.hasData(ClanData.SDIC.MEMBERS, _member.dwUserID)) {
			return;
		}
		CMD_G_FightTeamBase _info = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		// The member count in INFO is raised here on the client rather than taken from the
		// payload.
		++_info.nMember;
		ClanData.MyData[ClanData.SDIC.INFO] = _info;
		XMap<long, System.ValueType> _dict = ClanData.MyData.GetDict(ClanData.SDIC.MEMBERS);
		// The member is added only if a member map is already cached.
		if (_dict != null) {
			_dict.Add(_member.dwUserID, _member);
		}
		MasterWnd.UpdateDisplay<ClanWndView>(_dict);
		Toast.Show("新的战队成员[00FF00]"+_member.cNickName+"[-]",
		           null, "DynamicPrefabs/UIToast/Toast");
	}
	
	// 成员离开战队
	private void SUB_G_FIGHTTEAM_MEMBER_DEL(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_Browse _member = Converter.Bytes2Struct<CMD_G_FightTeam_Browse>(nm.byteData);
		CMD_G_FightTeamBase _info = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		// The count is lowered, and the first elite slot holding this user is set to 0.
		--_info.nMember;
		for(int _i=0; _i<_info.dwElite.Length; _i++) {
			if (_info.dwElite[_i] == _member.dwUserID) {
				_info.dwElite[_i] = 0;
				break;
			}
		}
		ClanData.MyData[ClanData.SDIC.INFO] = _info;
		// The member record is read before the entry is cleared, so the toast can still show the
		// name. A user ID of 0 in the read record suppresses the toast.
		CMD_G_FightTeamMember _data = ClanData.MyData.GetData<CMD_G_FightTeamMember>(ClanData.SDIC.MEMBERS, (long)_member.dwUserID);
		ClanData.MyData[ClanData.SDIC.MEMBERS, (long)_member.dwUserID] = null;
		MasterWnd.UpdateDisplay<ClanWndView>(ClanData.MyData.GetDict(ClanData.SDIC.MEMBERS));
		if(_data.dwUserID != 0)
			Toast.Show("[00FF00]"+_data.cNickName+"[-]离开了战队", 
			           null, "DynamicPrefabs/UIToast/Toast");
	}
	
	// 申请加入
	private void SUB_G_FIGHTTEAM_REQUEST(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamMember _data = Converter.Bytes2Struct<CMD_G_FightTeamMember>(nm.byteData);
		// Appends the new applicant to the cached request map, if one exists.
		XMap<long, System.ValueType> _dict = ClanData.MyData[ClanData.SDIC.REQUEST] as XMap<long, System.ValueType>;
		if (_dict != null) {
			_dict.Add(_data.dwUserID, _data);
		}
		MainUI.UpdateLayout(null);
		ClanViewManage _cvm = MasterWnd.Wnd as ClanViewManage;
		if (_cvm) _cvm.UpdateDialog();
	}
	
	// 开除战队成员
	private void SUB_G_FIGHTTEAM_MEMBER_FIRE(CMD_Net_Mes nm)
	{
		// Your member report will be sent earlier than this CMD
		CMD_G_FightTeamBase _data = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		// Same teardown order as leaving: the name is read first, then MyData is cleaned and set
		// to null, and the clan window is closed only if one is showing.
		ClanData.MyData.Clean();
		ClanData.MyData = null;
		if (MasterWnd.Wnd is ClanWndBase) {
			MasterWnd.Wnd.OnButtonExit(null);
		}
		Toast.Show("你离开了战队[00FF00]" + _data.cFightTeamName + "[-]",
		           null, "DynamicPrefabs/UIToast/Toast");
		BuildingModel.SDoorUpdateState();
	}
	
	// 批准加入
	private void SUB_G_FIGHTTEAM_ACCEPT(CMD_Net_Mes nm)
	{
	}
	
	// 捐赠资源
	private void SUB_G_FIGHTTEAM_CONTRIBUTE(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_DonateRet _data = Converter.Bytes2Struct<CMD_G_FightTeam_DonateRet>(nm.byteData);
		// Update clan info
		CMD_G_FightTeamBase _info = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		// The payload carries new totals. Deltas are taken against the cached values before they
		// are overwritten, e.g. a stored 1000 and a reported 1250 give +250 in the toast.
		int _food = (int)_data.iResource - _info.iResource;
		int _icon = (int)_data.iItemRes - _info.iItemCount;
		_info.iResource = (int)_data.iResource;
		_info.iItemCount = (int)_data.iItemRes;
		ClanData.MyData[ClanData.SDIC.INFO] = _info;
		// Update member contribution
		XMap<long, System.ValueType> _members = ClanData.MyData.GetDict(ClanData.SDIC.MEMBERS);
		// The donor is looked up by dwPlay in MEMBERS. The contribution delta is also added to the
		// donor's cumulative gross.
		CMD_G_FightTeamMember _data2 = (CMD_G_FightTeamMember)_members[_data.dwPlay];
		int _con = (int)_data.iContribution - _data2.iContribution;
		_data2.iContribution = (int)_data.iContribution;
		_data2.iContributeGross += _con;
		_members[_data2.dwUserID] = _data2;
		// Update player resource if it is mine
		if (_data.dwPlay == PlayerData.MyData.UserID) {
			CMD_G_MasterData _info3 = PlayerData.MyData.GetData<CMD_G_MasterData>(PlayerData.SDIC.MASTER);
			_info3.iFood = (int)_data.iFood;
			_info3.iDiamond = (int)_data.iDiamond;
			TownMain.SetMasterInfo(_info3);
		}
		MasterWnd.UpdateDisplay<ClanViewInfo>(_members);
		ClanViewInfo _cvi = MasterWnd.Wnd as ClanViewInfo;
		if (_cvi) _cvi.UpdateDialog();
		if (_data.dwPlay == PlayerData.MyData.UserID) {
			// The toast is assembled from parameter pieces. An icon-and-amount pair is added only
			// for each delta greater than zero.
			List<string> _toast = new List<string>();
			_toast.Add(Toast.MakeParam("string", new string[]{ UILabelEx.Get("捐献成功") }));
			if(_food>0) {
				_toast.Add(Toast.MakeParam("icon", new string[]{ "Atlas/UI/UICommon", CRes.dictIconName[44], "0", "35"}));
				_toast.Add(Toast.MakeParam("string", new string[]{ "[0eff00]+" + _food + "[-]" }));
			}
			if(_icon>0) {
				_toast.Add(Toast.MakeParam("icon", new string[]{ "Atlas/UI/UICommon", CRes.dictIconName[45], "0", "35"}));
				_toast.Add(Toast.MakeParam("string", new string[]{ "[0eff00]+" + _icon + "[-]" }));
			}
			if(_con>0) {
				_toast.Add(Toast.MakeParam("icon", new string[]{ "Atlas/UI/UICommon", CRes.dictIconName[43], "0", "35"}));
				_toast.Add(Toast.MakeParam("string", new string[]{ "[0eff00]+" + _con + "[-]" }));
			}
            Toast.Show(Toast.JoinParam(_toast), null, "DynamicPrefabs/UIToast/Toast");
		}
	}
	
	// 查看战报历史
	private void SUB_G_FIGHTTEAM_LOOKEVENT(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamEventLog _data = Converter.Bytes2Struct<CMD_G_FightTeamEventLog>(nm.byteData);
		XMap<long, System.ValueType> _dict = ClanData.MyData[ClanData.SDIC.EVENT] as XMap<long, System.ValueType>;
		if (_dict != null) {
			// The new log entry is keyed by the map's current count, so it follows the entries
			// stored by SUB_G_FIGHTTEAM_LOOKEVENT_S.
			_dict.Add(_dict.Count, _data);
		}
		MasterWnd.UpdateDisplay<ClanViewEventLog>(_dict);
        // When the entry carries a report, the event prompt receives the new entry count, or 0 if
        // there is no map.
        if (_data.iReport != 0)
		    GuidePrompt.PromptSpotEvent(_dict == null ? 0 : _dict.Count);
	}
	
	// 设置公告
	private void SUB_G_FIGHTTEAM_SET_DESC(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_Announce_Suc _data = Converter.Bytes2Struct<CMD_G_FightTeam_Announce_Suc>(nm.byteData);
		CMD_G_FightTeamBase _info = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		// Same update as SUB_G_FIGHTTEAM_SET_DESC_S, without the toast.
		_info.cDescription = _data.cAnnounce;
		ClanData.MyData[ClanData.SDIC.INFO] = _info;
		MasterWnd.UpdateDisplay<ClanViewInfo>(null);
	}
	
	// 防守阵容
	private void SUB_G_FIGHTTEAM_GUARD(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_Browse[] _list = Converter.Bytes2Structs<CMD_G_FightTeam_Browse>(nm.byteData, 0);
		XMap<long, System.ValueType> _memberList = ClanData.MyData.GetDict(ClanData.SDIC.MEMBERS);
		XMap<long, System.ValueType> _mn = new XMap<long, System.ValueType>();
		// Rebuilds the member map. Members named in the payload get the DEFENSE flag and all
		// others have it cleared, so the payload acts as the complete defender list.
		foreach(CMD_G_FightTeamMember _data in _memberList.Values) {
			bool _found = false;
			foreach(CMD_G_FightTeam_Browse _browse in _list) {
				if (_browse.dwUserID == _data.dwUserID) {
					CMD_G_FightTeamMember _member = _data;
					ClientData.SetStatus(ClientStat.DEFENSE, ref _member.iStatus);
					_mn.Add(_member.dwUserID, _member);
					_found = true;
					break;
				}
			}
			if (!_found) {
				CMD_G_FightTeamMember _member = _data;
				ClientData.UnsetStatus(ClientStat.DEFENSE, ref _member.iStatus);
				_mn.Add(_member.dwUserID, _member);
			}
		}
		ClanData.MyData[ClanData.SDIC.MEMBERS] = _mn;
		MasterWnd.UpdateDisplay<ClanViewInfo>(_mn);
		MasterWnd.UpdateDisplay<ClanViewManage>(_mn);
	}

	// 队员信息刷新（等级，战力等）
	private void SUB_G_FIGHTTEAM_MEMBER_REF(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamMemberRef _data = Converter.Bytes2Struct<CMD_G_FightTeamMemberRef>(nm.byteData);
		XMap<long, System.ValueType> _memberList = ClanData.MyData.GetDict(ClanData.SDIC.MEMBERS);
		System.ValueType _member;
		// Only members already cached are updated. Unknown IDs are ignored and nothing is redrawn.
		if (_memberList.TryGetValue(_data.dwUserID, out _member)) {
			CMD_G_FightTeamMember _member2 = (CMD_G_FightTeamMember)_member;
			_member2.iGrade = (int)_data.iGrade;
			_member2.iFightingPower = (int)_data.iFightingPower;
			_member2.iTitleId = (int)_data.iTitle;
			_memberList[_member2.dwUserID] = _member2;
			
			MasterWnd.UpdateDisplay<ClanViewInfo>(_memberList);
			MasterWnd.UpdateDisplay<ClanViewManage>(_memberList);
		}
	}
	
	// 队员在线状态刷新
	private void SUB_G_FIGHTTEAM_MEMBER_LINE(CMD_Net_Mes nm)
	{
		if (ClanData.MyData != null) {
			CMD_G_FightTeam_Line _data = Converter.Bytes2Struct<CMD_G_FightTeam_Line>(nm.byteData);
			XMap<long, System.ValueType> _memberList = ClanData.MyData.GetDict(ClanData.SDIC.MEMBERS);
			System.ValueType _member;
			if (_memberList.TryGetValue(_data.dwUserID, out _member)) {
				CMD_G_FightTeamMember _member2 = (CMD_G_FightTeamMember)_member;
				// iLine 1 means online. Any other value is treated as offline and records the
				// current time in total seconds as the last exit.
				if (_data.iLine == 1) {
					ClientData.SetStatus(ClientStat.ONLINE, ref _member2.iStatus);
					ChatMessage.SetStringToTeam(_member2.cNickName, _data.dwUserID, "上线了!", true);
				} else {
					ClientData.UnsetStatus(ClientStat.ONLINE, ref _member2.iStatus);
					ChatMessage.SetStringToTeam(_member2.cNickName, _data.dwUserID, "下线了!", true);
					_member2.iLastExitTime = GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
				}
				// The edited struct copy is stored back, since the flag changes were made on the
				// copy.
				_memberList[_member2.dwUserID] = _member2;
				Debug.Log("Clan Member Line: " + _data.iLine + "; ID=" + _member2.dwUserID + "; Stat: " + _member2.iStatus);

				MasterWnd.UpdateDisplay<ClanViewInfo>(_memberList);
				MasterWnd.UpdateDisplay<ClanViewManage>(_memberList);
			}
		}
	}
	
	// 保存出战列表
	private void SUB_G_FIGHTTEAM_ELITE(CMD_Net_Mes nm)
	{
		CMD_G_FightTeam_Crusade _data = Converter.Bytes2Struct<CMD_G_FightTeam_Crusade>(nm.byteData);
		// The elite list goes to the instance for the clan ID in the payload. The slots are copied
		// index by index over dwElite's length, so dwPlayerID must have at least as many entries.
		ClanData _instance = ClanData.GetInstance(_data.dwFTID);
		CMD_G_FightTeamBase _info = _instance.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		for(int _i=0; _i<_info.dwElite.Length; _i++) {
			_info.dwElite[_i] = _data.dwPlayerID[_i];
		}
		_instance[ClanData.SDIC.INFO] = _info;
		MasterWnd.UpdateDisplay<ClanWndBase>(null);
	}
	
	// 解散战队
	private void SUB_G_FIGHTTEAM_DISBAND(CMD_Net_Mes nm)
	{
		// Same teardown as SUB_G_FIGHTTEAM_DISBAND_S: the window is closed first, then the name is
		// read before MyData is cleaned and set to null.
		if (MasterWnd.Wnd is ClanWndBase) {
			MasterWnd.Wnd.OnButtonExit(null);
		}
		CMD_G_FightTeamBase _info = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		Toast.Show("战队[00FF00]" + _info.cFightTeamName + "[-]已经解散了",
		           null, "DynamicPrefabs/UIToast/Toast");
		ClanData.MyData.Clean();
		ClanData.MyData = null;
		BuildingModel.SDoorUpdateState();
	}

	// 战队召唤邀请
	private void SUB_G_FIGHTTEAM_SUMMON_INVIT(CMD_Net_Mes nm)
	{
		CMD_G_FightTeamInvit _data = Converter.Bytes2Struct<CMD_G_FightTeamInvit>(nm.byteData);
		// Ignored when the invite comes from the player or when the fight window is already open.
		// Accepting calls SendSummomHelp on MasterMessage's object.
		if (_data.dwUserID != PlayerData.MyData.UserID && !(MasterWnd.Wnd is ClanRelicFight)) {
			MessageBox.Show(MessageBox.MB.CONFIRM, UILabelEx.Get("协助召唤&战队队长邀请您协助召唤战队BOSS&协助"), MasterMessage.Instance.gameObject, "SendSummomHelp");
		}
	}

	// 挑战战队BOSS战斗结果后的战队信息
	private void SUB_G_FIGHTTEAM_SUMMON_FIGHTING_INFO(CMD_Net_Mes nm)
	{
		// Marks the stored alert as finished and sets the reward window as the one to return to.
		CMD_G_FightTeamHelpSummonInfo _data = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.ALERT);
		_data.iErrorID = (int)ENUM_FightTeamFail.FT_SUMMON_OVER;
		ClanData.MyData[ClanData.SDIC.ALERT] = _data;
		MasterWnd.lastWindow = "WndClanRelicReward";
	}

	// 战队升级领取团队资源发放结束广播事件
	private void SUB_G_FIGHTTEAM_UP_GRADE(CMD_Net_Mes nm)
	{
		// The payload has the same layout, so the grade-up handling is shared.
		SUB_G_FIGHTTEAM_UP_GRADE_SUC(nm);
	}

	// 创建战队错误等级不足
	private void SUB_G_FIGHTTRAM_CS_FAIL(CMD_Net_Mes nm)
	{
		// Shows a fixed grade-error text; the payload is not read.
		Toast.Show(UILabelEx.Get(GSTR.dictClanErrorTxt[(int)ClanErrTx.FT_CS_ERR_GRADE]), null, "DynamicPrefabs/UIToast/Toast");
	}

	// 战队BOSS信息
	private void SUB_G_FIGHTTEAM_TIMEBOSS_INFO(CMD_Net_Mes nm)
	{
		CMD_G_FTTimeBossInfo _info = Converter.Bytes2Struct<CMD_G_FTTimeBossInfo>(nm.byteData);

		ClanRelicFight _rf = MasterWnd.Wnd as ClanRelicFight;
		// As in SUB_G_FIGHTTEAM_HELP_SUMMON_INFO, an empty first helper slot means the circle was
		// dissolved, but here the time-boss helper record is cleared.
		if (_info.dwHelpSummonID[0] == 0) {	// 法阵解散
			ClanData.MyData[ClanData.SDIC.TIMEBOSSHELP] = null;
			if (_rf) {
				MasterWnd.CloseCurWnd();
			}
			Toast.Show(UILabelEx.Get("召唤法阵解散了"), null, "DynamicPrefabs/UIToast/Toast");
		} else {		// 服务器广播战报信息
			// The state starts as "left" and becomes success if the player's game ID appears
			// anywhere in the helper list.
			ENUM_FightTeamFail _err = ENUM_FightTeamFail.FT_SUMMON_LEAVE_SUC;
			foreach(uint _dwSummonID in _info.dwHelpSummonID) {
				if(_dwSummonID == PlayerInfo.m_dwGameID) {
					_err = ENUM_FightTeamFail.FT_SUMMON_SUC;
				}
			}
			if (_info.iBossIndex != 0) {
				// Stored in the help-summon layout so the other summon code can read it.
				ClanData.MyData[ClanData.SDIC.TIMEBOSSHELP] = TimeBossHelpSummonInfoChange(_info, _err);
			}
			if (_err == ENUM_FightTeamFail.FT_SUMMON_LEAVE_SUC && _info.dwUserID == PlayerData.MyData.UserID) {
				Toast.Show(UILabelEx.Get("您离开了召唤法阵"), null, "DynamicPrefabs/UIToast/Toast");
			} else if (_info.iBossIndex != 0) {
				if (_rf) {
					_rf.UpdateDisplay(_info.dwHelpSummonID);
				} else if (_info.dwUserID == PlayerData.MyData.UserID) {
					// The summoner opens the fight window with true here, where the regular summon
					// passes false.
					ClanRelicFight.Create(true);
				}
			} else {
				Debug.LogError("error: CMD_G_FTTimeBossInfo");
			}
		}
	}

	/// CMD_G_FTTimeBossInfo and CMD_G_FightTeamHelpSummonInfo change
	public static CMD_G_FightTeamHelpSummonInfo TimeBossHelpSummonInfoChange(CMD_G_FTTimeBossInfo data, ENUM_FightTeamFail enFail)
	{
		// Copies the shared fields into the help-summon layout and puts the given state into
		// iErrorID.
		return new CMD_G_FightTeamHelpSummonInfo()
		{
			dwHelpSummonID = data.dwHelpSummonID,
			dwUserID = data.dwUserID,
			iBossIndex = data.iBossIndex,
			iErrorID = (int)enFail,
		};
	}

	// 战队BOSS战斗结果
	private void SUB_G_FIGHTTEAM_TIMEBOSS_FIGHT_INFO(CMD_Net_Mes nm)
	{
		FTTimeBossFightInfo(nm);
	}

	/// <summary>
	/// Public so it can be called from outside as well as from the handler above. Time.time is
	/// saved as the battle start, against which FTTimeBossBattleFinish measures iFTBossTime.
	/// </summary>
	public void FTTimeBossFightInfo(CMD_Net_Mes nm) {
		CMD_G_FTTimeBossFightInfo _info = Converter.Bytes2Struct<CMD_G_FTTimeBossFightInfo>(nm.byteData);
		ClanData.MyData[ClanData.SDIC.TIMEBOSSFIGHT] = _info;
		ClanData.m_TimeBossSystem = Time.time;
		if (MasterWnd.GetInstance<ClanRelicFight>() != null) {
			MasterWnd.CreateNew("WndClanTimeBossBattle", null, null);
		}
		// Cancelling first keeps only one repeating end check running when fight info arrives more
		// than once.
		CancelInvoke ("FTTimeBossBattleFinish");
		InvokeRepeating ("FTTimeBossBattleFinish", 1.0f, 1.0f);
		// The helper record is switched to success with the boss ID, and previous time-boss reward
		// items are cleared.
		CMD_G_FightTeamHelpSummonInfo _database = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.TIMEBOSSHELP);
		_database.iErrorID = (int)ENUM_FightTeamFail.FT_SUMMON_SUC;
		_database.iBossIndex = _info.iBossID;
		ClanData.MyData[ClanData.SDIC.TIMEBOSSHELP] = _database;
		ClanData.MyData[ClanData.SDIC.TIMEBOSSITEM] = null;
	}
	/// <summary>
	/// Polled once per second. It stops on its own if the player has left the clan.
	/// </summary>
	private void FTTimeBossBattleFinish() {
		if (ClanData.MyData == null) {
			CancelInvoke ("FTTimeBossBattleFinish");
			return;
		}
		CMD_G_FTTimeBossFightInfo _info = ClanData.MyData.GetData<CMD_G_FTTimeBossFightInfo> (ClanData.SDIC.TIMEBOSSFIGHT);
		// The battle ends at start time plus iFTBossTime. For example, a start at 100 with
		// iFTBossTime 300 makes the check pass once Time.time is over 400.
		if (_info.iFTBossTime + ClanData.m_TimeBossSystem < Time.time) {
			if (MasterWnd.lastWindow.Equals ("WndClanTimeBossBattle")) {
				MasterWnd.lastWindow = string.Empty;
			}
			// The window is closed and the timer cancelled only while the master status is the
			// default value. In any other status the check repeats each second until it is.
			if (MasterData.Status == default(MasterData.MasterStatus)) {
				if (MasterWnd.GetInstance<ClanWndTimeBoss> () != null) {
					MasterWnd.GetInstance<ClanWndTimeBoss> ().OnButtonExit (null);
				}
				CancelInvoke ("FTTimeBossBattleFinish");
				// A prompt is shown only if the boss still has HP when the time runs out.
				if(_info.iCurrentHP > 0)	GuidePrompt.PromptFTTimeBossWnd();
			}
		}
	}

	// 战队BOSS战斗结果广播
	private void SUB_G_FIGHTTEAM_TIMEBOSS_FIGHT_RETURN(CMD_Net_Mes nm)
	{
		CMD_G_FTTimeBossFightReturn _info = Converter.Bytes2Struct<CMD_G_FTTimeBossFightReturn>(nm.byteData);
		CMD_G_FTTimeBossFightInfo _infoFight = ClanData.MyData.GetData<CMD_G_FTTimeBossFightInfo>(ClanData.SDIC.TIMEBOSSFIGHT);
		CMD_G_FightTeamBase _infoClan = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
		CMD_G_FightTeamMember _infoMember = ClanData.MyData.GetData<CMD_G_FightTeamMember>(ClanData.SDIC.MEMBERS, _info.dwUserID);
		// Damage is added to the slot whose user ID matches the attacker. The attacker's food,
		// contribution and fight count are added only when the attacker is the local player.
		for (int i = 0; i < _infoFight.dwUserID.Length; ++i) {
			if (_infoFight.dwUserID[i] == _info.dwUserID) {
				_infoFight.iHurt[i] += _info.iHurt;
				if (_info.dwUserID == PlayerInfo.m_dwGameID) {
					_infoFight.iFTFood += _info.iFTFood;
					_infoFight.iFTContribute += _info.iFTContribute;
					_infoFight.iFightNum = _info.iFightNum;
					CMD_G_CooldownData _data = PlayerData.MyData.GetData<CMD_G_CooldownData> (PlayerData.SDIC.CD, (int)ENUM_CD_ID.CD_FT_FIGHT);
					G_ValueRange _range = new G_ValueRange ();
					ScriptInfo.GetValueRange (3009, ref _range);
					// The fight cooldown restarts at now plus the minimum of script value range
					// 3009, in total seconds.
					_data.leftTime = (long)_range.fMinVal + GlobalMethod.CalcTotalSeconds (System.DateTime.Now);	// 新的时间戳
					PlayerData.MyData [PlayerData.SDIC.CD, (int)ENUM_CD_ID.CD_FT_FIGHT] = _data;
					CMD_G_MasterData _myData = TownMain.GetMasterInfo ();
					_myData.iStamina = _info.iStamina;
					TownMain.SetMasterInfo (_myData);
					BattleMain.SetResultData(_info);
				}
			}
		}
		// Boss HP, the attacker's member contribution and the clan resource are updated for every
		// attacker, not only the local player.
		_infoFight.iCurrentHP = _info.iCurrentHP;
		ClanData.MyData[ClanData.SDIC.TIMEBOSSFIGHT] = _infoFight;
		_infoMember.iContribution += _info.iFTContribute;
		_infoMember.iContributeGross += _info.iFTContribute;
		_infoClan.iResource += _info.iFTFood;
		ClanData.MyData[ClanData.SDIC.MEMBERS, _info.dwUserID] = _infoMember;
		ClanData.MyData[ClanData.SDIC.INFO] = _infoClan;
		// Zero or negative HP marks the time-boss helper record as finished.
		if (_info.iCurrentHP <= 0) {
			CMD_G_FightTeamHelpSummonInfo _database = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.TIMEBOSSHELP);
			_database.iErrorID = (int)ENUM_FightTeamFail.FT_SUMMON_OVER;
			ClanData.MyData[ClanData.SDIC.TIMEBOSSHELP] = _database;
		}

		// The attacker returns to the battle window while the boss lives, or to rewards once it
		// dies. The end check is cancelled after a kill.
		if (_info.dwUserID == PlayerInfo.m_dwGameID) {
			if (_info.iCurrentHP > 0) {
				MasterWnd.lastWindow = "WndClanTimeBossBattle";
			} else {
				MasterWnd.lastWindow = "WndClanRelicReward";
				CancelInvoke ("FTTimeBossBattleFinish");
			}
		} else if (_info.iCurrentHP > 0) {
			MasterWnd.UpdateDisplay<ClanWndTimeBoss> (null);
		} else if (MasterWnd.GetInstance<ClanWndTimeBoss> () != null) {
			MasterWnd.CreateNew ("WndClanRelicReward", null, null);
		} else if (MasterData.Status == MasterData.MasterStatus.STAT_BATTLE) {
			if (MasterWnd.lastWindow.Equals ("WndClanTimeBossBattle")) {
				MasterWnd.lastWindow = "WndClanRelicReward";
			}
		} else
			GuidePrompt.PromptFTTimeBossWnd();
	}

	// 战队BOSS奖励信息
	public void SUB_G_FIGHTTEAM_TIMEBOSS_REWARD_INFO(CMD_Net_Mes nm)
	{
		FightTeamSummonItem[] _list = Converter.Bytes2Structs<FightTeamSummonItem>(nm.byteData,0);
		if (_list != null && _list.Length > 0) {
			foreach(FightTeamSummonItem _item in _list){
				// Items are keyed by chest index, so a repeated index overwrites the earlier item.
				ClanData.MyData[ClanData.SDIC.TIMEBOSSITEM, _item.iChestIndex] = _item;
				Debug.Log("BOSS ITEM: " + _item.dwUserID + ", " + _item.iChestIndex
				          + ", " + _item.iItemID +"," + _item.iCount);
			}
			CMD_G_FightTeamHelpSummonInfo _database = ClanData.MyData.GetData<CMD_G_FightTeamHelpSummonInfo>(ClanData.SDIC.TIMEBOSSHELP);
			CMD_G_CooldownData _data = PlayerData.MyData.GetData<CMD_G_CooldownData>(PlayerData.SDIC.CD, (int)ENUM_CD_ID.CD_FT_BOSS_125);
			// If cooldown CD_FT_BOSS_125 still has time left, the helper record is marked over.
			// Otherwise it is marked as having its reward already sent.
			long _left = _data.leftTime - GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
			if (_left > 0) {
				_database.iErrorID = (int)ENUM_FightTeamFail.FT_SUMMON_OVER;
			} else {
				_database.iErrorID = (int)ENUM_FightTeamFail.FT_SUMMON_REWARD_ALREADY_SEND;
			}
			ClanData.MyData[ClanData.SDIC.TIMEBOSSHELP] = _database;
			MasterWnd.UpdateDisplay<ClanRelicReward>(_list);
		}
	}

	// 战队协助战斗邀请
	private void SUB_G_FIGHTTEAM_TIMEBOSS_INVITE(CMD_Net_Mes nm)
	{
		CMD_G_FTTimeBossInvite _info = Converter.Bytes2Struct<CMD_G_FTTimeBossInvite>(nm.byteData);
		// Same filter as SUB_G_FIGHTTEAM_SUMMON_INVIT, but accepting calls SendTimeBossSummomHelp.
		if (_info.dwUserID != PlayerData.MyData.UserID && !(MasterWnd.Wnd is ClanRelicFight)) {
			MessageBox.Show(MessageBox.MB.CONFIRM, UILabelEx.Get("协助召唤&战队队长邀请您协助召唤战队BOSS&协助"), MasterMessage.Instance.gameObject, "SendTimeBossSummomHelp");
		}
	}
}
