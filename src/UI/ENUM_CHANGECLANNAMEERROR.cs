using UnityEngine;

/// <summary>
/// NOERROR is 0, then implicit 1 to 5 ending at CLAN_SAME.
/// </summary>
public enum ENUM_CHANGECLANNAMEERROR
{
	NOERROR = 0,//无错误
	CLAN_NOTJION,//玩家未加入公会
	CLAN_NOTHEADER,//玩家不是公会长
	CLAN_TOOLONG,//玩家名字太长
	CLAN_EMPTY ,//玩家名字为空
	CLAN_SAME //玩家名字相同
}
