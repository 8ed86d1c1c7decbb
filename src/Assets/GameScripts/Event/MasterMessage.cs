/*
 * Routes outgoing requests and stores incoming player data. Send finds the live instance and uses
 * Unity's SendMessage to call the named method on its GameObject, so any sender component on that
 * object can answer; with RequireReceiver, Unity logs an error when none does. Start registers
 * every EventParser on the object with HandleGameNetMessage, and OnDestroy unregisters them. Parse
 * turns a server message into structs and writes them into PlayerData.MyData under a slot number,
 * either as one struct or as a map built by Store.
 */
using UnityEngine;

/// <summary>
/// 消息中心: 城镇里的 MasterMessage 物体. 各功能的请求发送者(ClanEventSender ...)和消息解析者(EventParser)
/// 挂在同一物体上: Send(func, param) 交给物体上名为 func 的发送方法(消息框也以 Instance.gameObject 为确认目标);
/// 解析者在这里登记到 HandleGameNetMessage; Parse 把进入游戏时的数据(MAIN_G_ENTER_ENV)存进 PlayerData.
/// </summary>
public class MasterMessage : MonoBehaviour
{
	static MasterMessage mInstance;
	public static MasterMessage Instance { get { return mInstance; } }

	void Awake()
	{
		// The last instance to awaken wins. OnDestroy clears the reference only if it still points
		// here, so a newer instance is not lost.
		mInstance = this;
	}

	// 同一物体上的解析者都已加上
	void Start()
	{
		foreach (EventParser parser in GetComponents<EventParser>())
			HandleGameNetMessage.RegisterParser(parser);
	}

	void OnDestroy()
	{
		// Mirrors Start: unregisters the same components so HandleGameNetMessage keeps no
		// reference to a destroyed parser.
		foreach (EventParser parser in GetComponents<EventParser>())
			HandleGameNetMessage.UnregisterParser(parser);
		if (mInstance == this)
			mInstance = null;
	}

	/// 发送请求: 调用发送者的 func(param)
	public static void Send(string func, object param = null)
	{
		// Without a live instance, the request is dropped with an error log instead of being sent.
		if (mInstance == null)
		{
			Debug.LogError("MasterMessage: no instance for " + func);
			return;
		}
		mInstance.gameObject.SendMessage(func, param, SendMessageOptions.RequireReceiver);
	}

	/// 解析数据消息, 存入玩家数据
	public static void Parse(CMD_GAME main, CMD_GAME sub, CMD_Net_Mes nm)
	{
		switch (sub)
		{
			case CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_INFO:
				// 战队科技等级: 科技ID -> NumberScience
				XMap<long, System.ValueType> dictScience = new XMap<long, System.ValueType>();
				NumberScience[] list = Converter.Bytes2Structs<NumberScience>(nm.byteData, 0);
				if (list != null)
				{
					foreach (NumberScience science in list)
					{
						// Entries with ID 0 are skipped, and a later entry with the same ID
						// overwrites an earlier one. A null array still stores an empty map, which
						// marks the data as received.
						if (science.iScienceID != 0) dictScience[science.iScienceID] = science;
					}
				}
				PlayerData.MyData[PlayerData.SDIC.SCIENCE_INFO] = dictScience;
				break;
			// 领主的数据: 一个值, 或一组(键 -> 数据)
			case CMD_GAME.SUB_G_BUTTLE_STATUS_INFO:
				PlayerData.MyData[(int)MASTER_DATA.BATTLE_STATUS] = Converter.Bytes2Struct<CMD_G_BattleStatusData>(nm.byteData);
				break;
			case CMD_GAME.SUB_G_SIGN_INFO:
				PlayerData.MyData[(int)MASTER_DATA.DAILY_LOGIN] = Converter.Bytes2Struct<CMD_G_DailyLogin>(nm.byteData);
				break;
			case CMD_GAME.SUB_G_SKILL_INFO:
				Store<CMD_G_SkillData>((int)MASTER_DATA.SKILL, nm, d => d.iID);
				break;
			case CMD_GAME.SUB_G_TALENT_INFO:
				Store<CMD_G_TalentData>((int)MASTER_DATA.TALENT, nm, d => d.iID);
				break;
			case CMD_GAME.SUB_G_ITEM_INFO:
				Store<CMD_G_ItemData>((int)MASTER_DATA.ITEM, nm, d => d.iIndex);
				break;
			case CMD_GAME.SUB_G_EQUIP_INFO:
				Store<CMD_G_EquipData>((int)MASTER_DATA.EQUIP_DATA, nm, d => d.key);
				break;
			case CMD_GAME.SUB_G_ARMY_INFO:
				Store<CMD_G_ArmyInfo>((int)MASTER_DATA.ARMY, nm, d => d.iArmyID);
				break;
			case CMD_GAME.SUB_G_BUFF_INFO:
				Store<CMD_G_BuffData>((int)MASTER_DATA.BUFF, nm, d => d.iGroup);
				break;
			case CMD_GAME.SUB_G_COOLDOWN_INFO:
				Store<CMD_G_CooldownData>((int)MASTER_DATA.COOLDOWN, nm, d => d.iType);
				break;
			case CMD_GAME.SUB_G_ELMATTR_INFO:
				Store<CMD_G_ElmAttr>((int)MASTER_DATA.ELM_ATTR, nm, d => d.key);
				break;
			case CMD_GAME.SUB_G_BATTLEFLAG_INFO:
				Store<CMD_G_BattleFlag>((int)MASTER_DATA.BATTLE_FLAG, nm, d => d.iType);
				break;
			case CMD_GAME.SUB_G_RANKINGLIST_INFO:
				// 各排行榜上自己的名次: 排行榜类型(排行榜窗口的页签) -> 名次
				Store<CMD_G_RankingListStatus>((int)MASTER_DATA.RANKING_LIST, nm, d => (long)d.iType);
				break;
			case CMD_GAME.SUB_G_FUNCTION_OPEN:
				// 各功能开启的领主等级: 功能类型 -> 开启条件
				Store<CMD_G_FunctionOpen>((int)MASTER_DATA.FUNCTION_OPEN, nm, d => d.iType);
				break;
			case CMD_GAME.SUB_G_DAILY_QUEST:
				// 每日任务的进度(如今天买体力的次数): 任务ID -> 进度
				Store<CMD_G_DailyQuestData>((int)MASTER_DATA.DAILY_QUEST, nm, d => d.iQuestID);
				break;
			case CMD_GAME.SUB_G_ELMPOWER_INFO:
				// Uses the item struct keyed by iIndex, but stores it under a DATANAME slot
				// instead of a MASTER_DATA one.
				Store<CMD_G_ItemData>((int)DATANAME.ELM_ENV, nm, d => d.iIndex);
				break;
			default:
				// Unknown sub commands are only logged, and PlayerData is left unchanged.
				Debug.LogWarning("MasterMessage.Parse: " + main + "/" + sub + " not parsed");
				break;
		}
	}

	/// 一组数据(结构体数组)存为 键 -> 数据; 空的一组也存下(已收到, 没有数据)
	static void Store<T>(int type, CMD_Net_Mes nm, System.Func<T, long> key) where T : struct
	{
		// Each message builds a new map that replaces the whole slot, so entries from earlier
		// messages of the same kind are dropped, not merged. Duplicate keys keep the last struct:
		// keying items by iIndex 3, 5, 3 gives two entries, and the second 3 wins.
		XMap<long, System.ValueType> dict = new XMap<long, System.ValueType>();
		foreach (T data in Converter.Bytes2Structs<T>(nm.byteData, 0))
			dict[key(data)] = data;
		PlayerData.MyData[type] = dict;
	}
}
