using UnityEngine;

/// <summary>
/// Codes 1 to 4; EGC_BOX_GET is 4, and 0 names no member.
/// </summary>
public enum ENUM_GetChestFail
{
	EGC_DATA_ERROR = 1,
	EGC_NO_CHEST,   //宝箱不存在
	EGC_BAG_LESS,   //背包空间不足
	EGC_BOX_GET,    //已经获得该宝箱    
}
