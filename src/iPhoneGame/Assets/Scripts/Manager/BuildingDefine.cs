/*
 * Fixed client-side building data: a table from building type to skin name and harvest icon name,
 * a fallback entry for types not in the table, and the list of every building ID, built once from
 * E_BuildingID when the class loads.
 */
using System.Collections.Generic;

/// <summary>
/// 建筑的本地定义: 城镇里有哪些建筑, 每种建筑类型的图片名和收获图标.
/// 图片路径: DynamicPrefabs/Building/图片名/图片名+序号
/// </summary>
public class BuildingDefine
{
	/// <summary>
	/// The skin name and harvest icon name for one building type.
	/// </summary>
	public class TypeDefine
	{
		public string strSkinName;
		public string strHarvestIcon;

		public TypeDefine(string strSkinName, string strHarvestIcon)
		{
			this.strSkinName = strSkinName;
			this.strHarvestIcon = strHarvestIcon;
		}
	}

	/// <summary>
	/// Keys are E_BuildingType values cast to int. Most types use icon_shiqu, 民居 and 淘金场 use
	/// icon_jinbi, and 农田 uses icon_liangshi. A repeated key here would make Dictionary.Add throw
	/// while the class loads.
	/// </summary>
	private static readonly Dictionary<int, TypeDefine> m_TypeDefine = new Dictionary<int, TypeDefine>()
	{
		{(int)E_BuildingType.图腾,		new TypeDefine("tuteng",		"icon_shiqu")},
		{(int)E_BuildingType.民居,		new TypeDefine("minju",			"icon_jinbi")},
		{(int)E_BuildingType.农田,		new TypeDefine("nongtian",		"icon_liangshi")},
		{(int)E_BuildingType.淘金场,		new TypeDefine("taojinchang",	"icon_jinbi")},
		{(int)E_BuildingType.兵营,		new TypeDefine("bingying",		"icon_shiqu")},
		{(int)E_BuildingType.洞穴,		new TypeDefine("dongxue",		"icon_shiqu")},
		{(int)E_BuildingType.驯龙场,		new TypeDefine("xunlongchang",	"icon_shiqu")},
		{(int)E_BuildingType.科技馆,		new TypeDefine("kejiguan",		"icon_shiqu")},
		{(int)E_BuildingType.铁匠铺,		new TypeDefine("tiejiangpu",	"icon_shiqu")},
		{(int)E_BuildingType.集市,		new TypeDefine("jishi",			"icon_shiqu")},
		{(int)E_BuildingType.竞技场,		new TypeDefine("jingjichang",	"icon_shiqu")},
		{(int)E_BuildingType.副本,		new TypeDefine("fuben",			"icon_shiqu")},
		{(int)E_BuildingType.伐木场,		new TypeDefine("famuchang",		"icon_shiqu")},
		{(int)E_BuildingType.采石场,		new TypeDefine("caishichang",	"icon_shiqu")},
		{(int)E_BuildingType.采矿场,		new TypeDefine("caikuangchang",	"icon_shiqu")},
		{(int)E_BuildingType.资源场,		new TypeDefine("ziyuanchang",	"icon_shiqu")},
		{(int)E_BuildingType.传送门,		new TypeDefine("chuansongmen",	"icon_shiqu")},
		{(int)E_BuildingType.元素塔,		new TypeDefine("yuansuta",		"icon_shiqu")},
		{(int)E_BuildingType.造物主遗迹,	new TypeDefine("zaowuzhuyiji",	"icon_shiqu")},
		{(int)E_BuildingType.附魔神殿,	new TypeDefine("fumoshendian",	"icon_shiqu")},
		{(int)E_BuildingType.龙岛,		new TypeDefine("longdao",		"icon_shiqu")},
	};

	/// <summary>
	/// Returned for any type missing from the table, so GetTypeDefine never returns null.
	/// </summary>
	private static readonly TypeDefine m_DefaultDefine = new TypeDefine("jianzhu", "icon_shiqu");

	/// <summary>
	/// 城镇里的全部建筑ID
	/// </summary>
	public static readonly List<int> m_InitList = InitList();

	/// <summary>
	/// Adds every E_BuildingID value except eNon as an int, in the order Enum.GetValues gives. Two
	/// enum names sharing one value would each add an entry.
	/// </summary>
	private static List<int> InitList()
	{
		List<int> list = new List<int>();
		foreach (E_BuildingID id in System.Enum.GetValues(typeof(E_BuildingID)))
		{
			if (id != E_BuildingID.eNon)
			{
				list.Add((int)id);
			}
		}
		return list;
	}

	public static TypeDefine GetTypeDefine(int iBuildingType)
	{
		TypeDefine define;
		// TryGetValue avoids a KeyNotFoundException: a type missing from the table gets skin
		// jianzhu and icon icon_shiqu.
		if (m_TypeDefine.TryGetValue(iBuildingType, out define))
		{
			return define;
		}
		return m_DefaultDefine;
	}
}
