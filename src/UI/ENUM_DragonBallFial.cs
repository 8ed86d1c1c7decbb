using UnityEngine;

/// <summary>
/// Codes 1 to 8; DRAGONBALL_RECEIVED is 8, and 0 names no member.
/// </summary>
public enum ENUM_DragonBallFial
{
	DRAGONBALL_NO_ACCESS = 1,	/// 神龙点未解锁
	DRAGONBALL_CLOSE,           /// 龙珠活动关闭
	DRAGONBALL_COMPLETE,        /// 神龙点已点亮
	DRAGONBALL_NO_RES,          /// 金币不足
	DRAGONBALL_NO_BAG,          /// 背包不足
	DRAGONBALL_NO_ELM_BAG,	  /// 元素仓库不足
	DRAGONBALL_SEVERN_FULL, 	  /// 次数已满
	DRAGONBALL_RECEIVED,	  /// 元素已经领取
}
