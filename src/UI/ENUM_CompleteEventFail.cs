using UnityEngine;

/// <summary>
/// Codes 1 to 5; EFF_DIAMOND_LESS is 5, and 0 names no member.
/// </summary>
public enum ENUM_CompleteEventFail
{
	EFF_DATA_ERROR = 1,		//数据错误
	EFF_EVENTID_ERROR,		//没有此事件
	EFF_HAVE_CHEST,			//已经有此宝箱
    EFF_FIGHT_Fail,         //战斗失败体力不足
    EFF_DIAMOND_LESS,       //钻石不足

}
