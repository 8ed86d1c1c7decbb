using UnityEngine;

/// <summary>
/// Codes run 1 to 5, ending with SUPPORT_ERROR_TEAM at 5.
/// </summary>
public enum ENUM_CS_SUPPORT_ERROR
{
	SUPPORT_ERROR_RES = 1,		    //资源不足
	SUPPORT_ERROR_DATA,	        //数据错误
	SUPPORT_ERROR_NO_NUM,			//请求数量不足
	SUPPORT_ERROR_REWARD,	        //奖励物品超出个数
	SUPPORT_ERROR_TEAM	        //队伍信息错误
}
