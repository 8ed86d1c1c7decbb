using UnityEngine;

/// <summary>
/// EEN_SUCCESS follows -1 implicitly, so it is 0 and EEN_NO_RES is 10.
/// </summary>
public enum ENUM_EnchantFail
{
	EEN_DATA_ERROR = -1,        //数据错误
	EEN_SUCCESS,                //成功
	EEN_NO_DIAMOND,             //钻石不足
	EEN_NO_TALENTNUM,           //天赋点不足
	EEN_NO_GRADE,               //玩家等级不足
	EEN_NO_PREV,                //之前等级尚未解锁
	EEN_NO_NEXT,                //没有下级附魔
	EEN_NO_GOLD,                //金币不足
	EEN_NO_ITEM,                //缺少材料	
	EEN_FAIL,                   //附魔失败
	EEN_NO_RES,                 //资源不足
}
/// <summary>
/// Each grade spans ten levels, so level / 10 gives the grade: 白银六级 15 / 10 = 1, 白银.
/// </summary>
public enum ENUM_EnchantGrade
{
	青铜 = 0,//青铜0-9
	白银,//白银10-19
	黄金,//黄金20-29
}

/// <summary>
/// In C# -1 / 10 is 0, the 青铜 value, so 未激活 cannot be told apart by division.
/// </summary>
public enum ENUM_EnchantLevel
{
	未激活 = -1,
	青铜一级 = 0,//青铜0-9
	青铜二级= 1,
	青铜三级= 2,
	青铜四级= 3,
	青铜五级= 4,
	青铜六级= 5,//青铜0-9
	青铜七级= 6,
	青铜八级= 7,
	青铜九级= 8,
	青铜十级= 9,
	白银一级= 10,//白银10-19
	白银二级= 11,
	白银三级= 12,
	白银四级= 13,
	白银五级= 14,
	白银六级= 15,//白银10-19
	白银七级= 16,
	白银八级= 17,
	白银九级= 18,
	白银十级= 19,
	黄金一级= 20,//黄金20-29
	黄金二级= 21,
	黄金三级= 22,
	黄金四级= 23,
	黄金五级= 24,
	黄金六级= 25,//黄金20-29
	黄金七级= 26,
	黄金八级= 27,
	黄金九级= 28,
	黄金十级= 29,
}
