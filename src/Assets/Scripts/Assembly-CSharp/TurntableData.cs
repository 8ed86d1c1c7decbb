/*
 * Holds each turntable's server state with its table config, plus a short list of recent win
 * announcements. AddTurntable appends a TurntableData built from a server message, and the finders
 * scan that list in insertion order. Each object counts today's draws locally through ReduseTime
 * and derives remaining draws and costs from its config and the VIP privilege. Broadcasts are kept
 * as formatted text, and the oldest is dropped once there are more than MAX_BROADCAST.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 转盘数据: 服务器发来的转盘(CMD_G_TurntableInfo: 已用次数, 是否开放, 14 个奖励),
/// 配置(G_TurntableBase)从脚本表读; 另存中奖广播.
/// </summary>
public class TurntableData
{
	public enum E_TurntableID
	{
		eNomal = 1,		// 优秀转盘(金币)
		eSilver = 2,	// 卓越转盘(幸运石)
		eGold = 3,		// 史诗转盘(幸运石)
	}

	public const int MAX_BROADCAST = 5;

	private static List<TurntableData> m_turntables = new List<TurntableData>();
	private static List<string> m_broadcasts = new List<string>();

	private CMD_G_TurntableInfo m_data;
	private G_TurntableBase m_base;
	private int m_iRewardIndex;		// 这次抽中的位置

	public TurntableData(E_TurntableID eType)
	{
		CMD_G_TurntableInfo data = new CMD_G_TurntableInfo();
		data.iTurntableID = (int)eType;
		// Even an empty object gets a reward array of SLOT_SIZE entries.
		data.reward = new G_NomalValue[LotteryActivitiesPanel.SLOT_SIZE];
		SetNewData(data);
	}

	private TurntableData(CMD_G_TurntableInfo data)
	{
		SetNewData(data);
	}

	public static TurntableData AddTurntable(CMD_G_TurntableInfo data)
	{
		TurntableData turntable = new TurntableData(data);
		// Appends without checking for a turntable with the same ID; FindTurnTableByType returns
		// the first one added.
		m_turntables.Add(turntable);
		return turntable;
	}

	public static TurntableData FindTurnTableByType(int iType)
	{
		foreach (TurntableData turntable in m_turntables)
		{
			if (turntable.GetTurntableType() == iType)
				return turntable;
		}
		return null;
	}

	/// 第一个开放的转盘
	public static TurntableData FindActiveTurnTable()
	{
		foreach (TurntableData turntable in m_turntables)
		{
			if (turntable.GetActiveStatus())
				return turntable;
		}
		return null;
	}

	/// 记下一条中奖广播, 返回它的文字
	public static string AddBroadcast(CMD_G_TurntableBroadcast broadcast)
	{
		string strReward;
		// Items take their name from the item table; other rewards use the resource name, which is
		// empty for unknown IDs.
		if (broadcast.reward.iType == RES_TYPE.RES_TYPE_ITEM)
		{
			G_ItemBase json = new G_ItemBase();
			ScriptInfo.GetItemBase(broadcast.reward.iID, ref json);
			strReward = Converter.RealTrim(json.szName);
		}
		else
		{
			strReward = GetResName(broadcast.reward.iID);
		}

		string per = UILabelEx.Format("恭喜[00ff00]{0}[-]在转盘中获得[ffc104]{1}x{2}[-]",
			Converter.RealTrim(broadcast.cNickName), strReward, broadcast.reward.iCount);
		m_broadcasts.Add(per);
		// Keeps the last five: adding a sixth drops the oldest.
		if (m_broadcasts.Count > MAX_BROADCAST)
			m_broadcasts.RemoveAt(0);
		return per;
	}

	/// 最近的中奖广播, 一条一行
	public static string GetBroadcast()
	{
		return string.Join("\n", m_broadcasts.ToArray());
	}

	static string GetResName(int iID)
	{
		switch ((E_PropItemType)iID)
		{
		case E_PropItemType.eGold: return UILabelEx.Get("金币");
		case E_PropItemType.eDiamond: return UILabelEx.Get("钻石");
		case E_PropItemType.eFood: return UILabelEx.Get("粮食");
		case E_PropItemType.eStamina: return UILabelEx.Get("体力");
		case E_PropItemType.eTalent: return UILabelEx.Get("天赋");
		case E_PropItemType.eMasterXP: return UILabelEx.Get("经验");
		case E_PropItemType.ePrestige: return UILabelEx.Get("声望");
		default: return string.Empty;
		}
	}

	public void SetNewData(CMD_G_TurntableInfo data)
	{
		m_data = data;
		// A missing reward array is replaced, so GetRewards never returns null and GetReward
		// always checks against a real array.
		if (m_data.reward == null)
			m_data.reward = new G_NomalValue[LotteryActivitiesPanel.SLOT_SIZE];
		m_base = new G_TurntableBase();
		// Config is reloaded on every update and follows the turntable ID in the new data.
		ScriptInfo.G_GetTurntableBase(m_data.iTurntableID, ref m_base);
	}

	public CMD_G_TurntableInfo GetData()
	{
		return m_data;
	}

	public G_TurntableBase GetBase()
	{
		return m_base;
	}

	public int GetTurntableType()
	{
		return m_data.iTurntableID;
	}

	public bool GetActiveStatus()
	{
		return m_data.iOpen != 0;
	}

	public G_NomalValue[] GetRewards()
	{
		return m_data.reward;
	}

	/// 每天的基础次数
	public int GetBaseTime()
	{
		return m_base.iCountMax;
	}

	/// VIP 每天多给的次数
	public int GetVIPTime()
	{
		return (int)VIPData.GetPrivilegeInfoByType(E_VIP_Define.VIP_PRIVILEGE_TURNTABLE);
	}

	/// 今天还能抽几次
	public int GetLeftTime()
	{
		// Base 3 plus VIP 2 minus 4 used gives 1; the result goes negative once used draws exceed
		// the sum.
		return GetBaseTime() + GetVIPTime() - m_data.iCount;
	}

	/// 一次要花的金币(负数), 不花金币时为 0
	public int GetGoldCost()
	{
		// Price per draw as a negative: iGold 1 with a factor of 1000 gives -1000, and iGold 0
		// gives 0.
		return -m_base.iGold * m_base.iGoldCF;
	}

	/// 一次要花的幸运石(物品 m_base.iDiamod)个数(负数), 不花时为 0
	public int GetDiamondCost()
	{
		// A negative stone count when the config names a stone item, otherwise 0.
		return m_base.iDiamod != 0 ? -m_base.iDiamodCF : 0;
	}

	/// 抽了一次, 中在 iIndex
	public void ReduseTime(int iIndex)
	{
		m_iRewardIndex = iIndex;
		// Counts the draw locally, so GetLeftTime drops before the next server update.
		m_data.iCount++;
	}

	public int GetRewardIndex()
	{
		return m_iRewardIndex;
	}

	/// 这次抽中的奖励
	public G_NomalValue GetReward()
	{
		// An index outside the reward array gives an empty reward.
		if (m_iRewardIndex < 0 || m_iRewardIndex >= m_data.reward.Length)
			return new G_NomalValue();
		return m_data.reward[m_iRewardIndex];
	}
}
