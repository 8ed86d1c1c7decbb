using System.Collections.Generic;

/// <summary>
/// 城镇的提示文字和事件配置
/// </summary>
public class CityResourceInfo
{
	/// <summary>
	/// 建筑升级失败提示
	/// </summary>
	public static readonly Dictionary<ENUM_UpgradeBuildingFail, string> m_upgradeError = new Dictionary<ENUM_UpgradeBuildingFail, string>()
	{
		{ENUM_UpgradeBuildingFail.CBF_CIVILI_GRADE_LOW_FAIL,	"文明等级不足"},
		{ENUM_UpgradeBuildingFail.CBF_MASTER_GRADE_LOW_FAIL,	"领主等级不足"},
		{ENUM_UpgradeBuildingFail.CBF_WORKER_LACK_FAIL,			"工人数不足"},
		{ENUM_UpgradeBuildingFail.CBF_DIAMOD_LACK_FAIL,			"钻石不足"},
		{ENUM_UpgradeBuildingFail.CBF_FOOD_LACK_FAIL,			"粮食不足"},
		{ENUM_UpgradeBuildingFail.CBF_GOLD_LACK_FAIL,			"金币不足"},
		{ENUM_UpgradeBuildingFail.CBF_DB_NET_FAIL,				"操作数据库失败"},
		{ENUM_UpgradeBuildingFail.CBF_TOP_GRADE_FAIL,			"已经是最高级"},
		{ENUM_UpgradeBuildingFail.CBF_UPGRADING_FAIL,			"建筑正在升级"},
		{ENUM_UpgradeBuildingFail.CBF_PRODUCTING_FAIL,			"建筑正在生产"},
		{ENUM_UpgradeBuildingFail.CBF_EVENTING_FAIL,			"建筑正在处理事件"},
		{ENUM_UpgradeBuildingFail.CBF_PROP_LACK_FAIL,			"材料不足"},
		{ENUM_UpgradeBuildingFail.CBF_TOTEM_FAIL,				"请先升级图腾"},
		{ENUM_UpgradeBuildingFail.CBF_MASTER_FAIL,				"君主功能还没开放"},
		{ENUM_UpgradeBuildingFail.CBF_TASK_FAIL,				"请先完成任务"},
	};

	/// <summary>
	/// 生产失败提示
	/// </summary>
	public static readonly Dictionary<ENUM_ProductFail, string> m_strProductFail = new Dictionary<ENUM_ProductFail, string>()
	{
		{ENUM_ProductFail.PF_IN_EVENT,			"建筑繁忙"},
		{ENUM_ProductFail.PF_IN_PRODUCT,		"资源正在生产"},
		{ENUM_ProductFail.PF_IN_NEED_WAIT,		"请先领取资源"},
		{ENUM_ProductFail.PF_NO_WORKER,			"没有可用工人"},
		{ENUM_ProductFail.PF_ERR_PRODUCT_TYPE,	"不会生产此类型资源"},
		{ENUM_ProductFail.PF_NO_STAMINA,		"体力不足"},
		{ENUM_ProductFail.PF_BUILDING_UPGRADE,	"建筑正在升级"},
		{ENUM_ProductFail.PF_BUINGING_EVENT,	"正被占领，不可生产"},
		{ENUM_ProductFail.PF_BAG_NO_SPACE,		"背包已满"},
		{ENUM_ProductFail.PE_NO_DIAMOD,			"钻石不足"},
		{ENUM_ProductFail.PE_NO_GOLD,			"金币不够"},
	};

	/// <summary>
	/// 区域解锁失败提示(按失败号)
	/// </summary>
	public static readonly string[] m_strRegionUnlockFail = new string[]
	{
		"地区已解锁",
		"无此地区",
		"前置地区未解锁",
		"领主等级不足",
		"金币不足",
		"钻石不足",
	};

	/// <summary>
	/// 着火的建筑事件
	/// </summary>
	public static readonly List<int> m_fireEventID = new List<int>() { 1001 };
}
