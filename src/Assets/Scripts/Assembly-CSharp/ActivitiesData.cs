/*
 * Stores activities and compensation gifts on the client. Each server update becomes an
 * ActivitiesData kept by activity ID in a static map. Each object pairs the latest server state
 * with its script-table config, which is read once when the object is built. Static lookups filter
 * and sort that map by type or ID for the panels and the button bar. Reward overrides and time
 * texts from the server sit in two public dictionaries, and gifts and their descriptions in two
 * more maps keyed by gift index and slot ID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活动数据: 服务器发来的活动状态(CMD_G_ActiveEventRewardUpdate)按活动编号保存,
/// 配置(G_ActiveEventData/Type/Reward)从脚本表读; 另存补偿奖励(赠品)及其描述.
/// </summary>
public class ActivitiesData
{
	// 活动编号 -> 活动
	private static XMap<int, ActivitiesData> m_datas = new XMap<int, ActivitiesData>();
	// 服务器改过的活动奖励, 活动编号 -> 奖励(ScriptInfo.GetActiveEventReward 先查这里)
	public static Dictionary<int, G_ActiveEventReward> rewardsEx = new Dictionary<int, G_ActiveEventReward>();
	// 活动开放时间描述, 活动类型 -> 描述(ScriptInfo.GetActiveEventType 用它替换第二段描述)
	public static Dictionary<int, ActiveDsc> timeDesc = new Dictionary<int, ActiveDsc>();
	// 补偿奖励, 赠品索引 -> CMD_G_Present
	private static XMap<int, object> m_presents = new XMap<int, object>();
	// 补偿奖励描述, iSLotID -> 描述
	private static Dictionary<int, string> m_presentDesc = new Dictionary<int, string>();

	private CMD_G_ActiveEventRewardUpdate m_netData;
	private G_ActiveEventData m_eventData;
	private float m_fRecvTime;		// 收到状态的时刻, 用来算剩余时间

	private ActivitiesData(CMD_G_ActiveEventRewardUpdate data)
	{
		// Config is read only here; later UpdateState calls replace just the server state, so an
		// object's type stays fixed.
		ScriptInfo.GetActiveEvent(data.iActiveID, ref m_eventData);
		UpdateState(data);
	}

	#region 活动列表
	/// 添加活动; bFirst: 这是同类活动的第一个
	public static ActivitiesData AddData(CMD_G_ActiveEventRewardUpdate data, out bool bFirst)
	{
		ActivitiesData act = new ActivitiesData(data);
		// bFirst is worked out before the insert, so it is true only when no activity of this type
		// was stored yet; re-adding an ID whose type is already present gives false.
		bFirst = GetFirstDataByType(act.GetActivityType()) == null;
		// Adding an ID that is already stored replaces the earlier object.
		m_datas[data.iActiveID] = act;
		return act;
	}

	public static ActivitiesData GetByID(int iID)
	{
		ActivitiesData act;
		m_datas.TryGetValue(iID, out act);
		return act;
	}

	/// 删除活动, 返回删掉的活动(没有时为空)
	public static ActivitiesData Remove(int iID)
	{
		ActivitiesData act = GetByID(iID);
		if (act != null)
			m_datas.Remove(iID);
		return act;
	}

	/// 某类活动中编号最小的一个
	public static ActivitiesData GetFirstDataByType(int iType)
	{
		ActivitiesData first = null;
		foreach (ActivitiesData act in m_datas.Values)
		{
			// Keeps the lowest ID of the matching type; returns null when nothing matches.
			if (act.GetActivityType() == iType && (first == null || act.GetID() < first.GetID()))
				first = act;
		}
		return first;
	}

	/// 某类活动中正在开放的一个, 没有开放的时为第一个
	public static ActivitiesData GetCurDataByType(int iType)
	{
		List<object> list = new List<object>();
		GetDataByType(iType, list);
		foreach (ActivitiesData act in list)
		{
			// Open activities are checked in ascending ID order, so the lowest-ID open one wins.
			// With none open, the lowest-ID one is returned, and null when the type has no
			// entries.
			if (act.GetOpenStatus() == ActivityStatusControl.E_Status.eOpen)
				return act;
		}
		return list.Count > 0 ? (ActivitiesData)list[0] : null;
	}

	/// 某类活动全部加入 list, 按编号排序
	public static void GetDataByType(int iType, List<object> list)
	{
		List<ActivitiesData> found = new List<ActivitiesData>();
		foreach (ActivitiesData act in m_datas.Values)
		{
			if (act.GetActivityType() == iType)
				found.Add(act);
		}
		found.Sort((a, b) => a.GetID().CompareTo(b.GetID()));
		// Matches are appended to the given list, which is not cleared first.
		foreach (ActivitiesData act in found)
			list.Add(act);
	}

	/// 全部活动, 按编号排序
	public static List<ActivitiesData> GetAll()
	{
		List<ActivitiesData> all = new List<ActivitiesData>(m_datas.Values);
		all.Sort((a, b) => a.GetID().CompareTo(b.GetID()));
		return all;
	}

	/// 服务器改了活动的奖励
	public static void ChangeActivitesReward(G_ActiveEventReward reward)
	{
		// A later override for the same activity ID replaces the earlier one.
		rewardsEx[reward.iAEID] = reward;
	}

	/// 服务器发来活动的开放时间描述
	public static void ChangeActivitesTime(ActiveDsc dsc)
	{
		timeDesc[dsc.iType] = dsc;
	}
	#endregion

	#region 补偿奖励
	public static void AddPresentData(CMD_G_Present[] presents)
	{
		foreach (CMD_G_Present present in presents)
			AddPresentData(present);
	}

	public static void AddPresentData(CMD_G_Present present)
	{
		m_presents[present.iIndex] = present;
	}

	public static void AddPresentDesc(CMD_G_PresentDesc[] descs)
	{
		foreach (CMD_G_PresentDesc desc in descs)
			AddPresentDesc(desc);
	}

	public static void AddPresentDesc(CMD_G_PresentDesc desc)
	{
		m_presentDesc[desc.iSLotID] = desc.cDesc;
	}

	public static CMD_G_Present GetPresentData(int iIndex)
	{
		object present;
		if (m_presents.TryGetValue(iIndex, out present))
			return (CMD_G_Present)present;
		// A missing index gives a default-valued struct rather than null or an error.
		return new CMD_G_Present();
	}

	public static XMap<int, object> GetPresentsData()
	{
		return m_presents;
	}

	/// 领取了的补偿奖励
	public static void DeleteOne(int iIndex)
	{
		m_presents.Remove(iIndex);
	}
	#endregion

	#region 一个活动
	public int GetID()
	{
		return m_netData.iActiveID;
	}

	public int GetActivityType()
	{
		return m_eventData.iType;
	}

	/// 活动的配置(G_ActiveEventData)
	public G_ActiveEventData GetEventData()
	{
		return m_eventData;
	}

	public CMD_G_ActiveEventRewardUpdate GetNetData()
	{
		return m_netData;
	}

	public void UpdateState(CMD_G_ActiveEventRewardUpdate data)
	{
		m_netData = data;
		m_fRecvTime = Time.realtimeSinceStartup;
	}

	public ActivityStatusControl.E_Status GetOpenStatus()
	{
		return (ActivityStatusControl.E_Status)m_netData.iTimeStatus;
	}

	/// 完成状态(ENUM_ActiveStatus: 0 未完成, 1 可领取, 2 已领取)
	public int GetCompeleteState()
	{
		return m_netData.iActiveStatus;
	}

	/// 剩余次数(天数)
	public int GetLeftTimes()
	{
		return m_netData.iActiveQuanity;
	}

	/// 当前开放状态剩余的秒数
	public long GetStatusTime()
	{
		// Time left counts down from when the state arrived: iTime 600 received 130.7 s ago gives
		// 600 - 130 = 470, because the elapsed float is truncated. Once time runs out the result
		// stays at 0.
		long left = m_netData.iTime - (long)(Time.realtimeSinceStartup - m_fRecvTime);
		return left > 0 ? left : 0;
	}

	/// 到完成(可领取)还剩的秒数
	public long GetCompeletLeftTime()
	{
		return GetStatusTime();
	}

	public G_ActiveEventType GetTypeInfo()
	{
		G_ActiveEventType typeInfo = new G_ActiveEventType();
		ScriptInfo.GetActiveEventType(GetActivityType(), ref typeInfo);
		return typeInfo;
	}

	public G_ActiveEventReward GetReward()
	{
		G_ActiveEventReward reward = new G_ActiveEventReward();
		ScriptInfo.GetActiveEventReward(GetID(), ref reward);
		return reward;
	}

	/// 要花的钻石(负数), 奖励里的负钻石就是价格
	public int GetDiamondCost()
	{
		int iDiamod = GetReward().iDiamod;
		// Only a negative diamond reward counts as a price: -300 gives -300, while +50 gives 0 and
		// shows up in GetRewardList as a gift.
		return iDiamod < 0 ? iDiamod : 0;
	}

	/// 奖励列表: 资源(金币, 粮食, 经验, 天赋, 声望, 体力, 钻石)和物品
	public List<G_NomalValue> GetRewardList()
	{
		G_ActiveEventReward r = GetReward();
		List<G_NomalValue> list = new List<G_NomalValue>();
		AddValue(list, RES_TYPE.RES_TYPE_RESOURCE, (int)E_PropItemType.eGold, r.iGold);
		AddValue(list, RES_TYPE.RES_TYPE_RESOURCE, (int)E_PropItemType.eFood, r.iFood);
		AddValue(list, RES_TYPE.RES_TYPE_RESOURCE, (int)E_PropItemType.eMasterXP, r.iXP);
		AddValue(list, RES_TYPE.RES_TYPE_RESOURCE, (int)E_PropItemType.eTalent, r.iTalent);
		AddValue(list, RES_TYPE.RES_TYPE_RESOURCE, (int)E_PropItemType.ePrestige, r.iPrestige);
		AddValue(list, RES_TYPE.RES_TYPE_RESOURCE, (int)E_PropItemType.eStamina, r.iStamina);
		// Positive diamonds are listed as a reward; negative ones are the price and are left out.
		if (r.iDiamod > 0)
			AddValue(list, RES_TYPE.RES_TYPE_RESOURCE, (int)E_PropItemType.eDiamond, r.iDiamod);
		AddValue(list, RES_TYPE.RES_TYPE_ITEM, r.iPropID1, r.iPropNum1);
		AddValue(list, RES_TYPE.RES_TYPE_ITEM, r.iPropID2, r.iPropNum2);
		AddValue(list, RES_TYPE.RES_TYPE_ITEM, r.iPropID3, r.iPropNum3);
		AddValue(list, RES_TYPE.RES_TYPE_ITEM, r.iPropID4, r.iPropNum4);
		return list;
	}

	static void AddValue(List<G_NomalValue> list, int iType, int iID, int iCount)
	{
		// Empty slots (zero ID or zero count) are skipped, so the list holds only real rewards;
		// resource entries use their E_PropItemType value as ID.
		if (iID == 0 || iCount == 0)
			return;
		G_NomalValue v = new G_NomalValue();
		v.iType = iType;
		v.iID = iID;
		v.iCount = iCount;
		list.Add(v);
	}

	/// 在 parent 下为每个奖励放一个 PropItem, 返回它们
	public List<Transform> SetReward(GameObject parent)
	{
		List<Transform> list = new List<Transform>();
		foreach (G_NomalValue v in GetRewardList())
		{
			// Copies the loop variable so each callback keeps its own reward.
			G_NomalValue value = v;
			AssetBundleLoader.AddChild(parent, "AllModule/PropItem", null, delegate(GameObject go)
			{
				PropItem item = go.GetComponent<PropItem>();
				if (item != null)
					item.SetInfoNew(value, 0, 0, "x");
				// Transforms are added inside the loader's callback, so the returned list fills as
				// each PropItem is loaded.
				list.Add(go.transform);
			});
		}
		return list;
	}
	#endregion
}
