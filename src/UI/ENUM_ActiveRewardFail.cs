using UnityEngine;

/// <summary>
/// After EAR_SUCCESS = 0, implicit values give EAR_NO_SLOT 1, EAR_RECIEVED 2, EAR_NO_LEVEL 3.
/// </summary>
public enum ENUM_ActiveRewardFail
{
	EAR_DATA_ERROR = -1,	//数据错误
	EAR_SUCCESS = 0,		//成功
	EAR_NO_SLOT,    		//空间不足
	EAR_RECIEVED,   		//已经领取
	EAR_NO_LEVEL,			//等级不足
}
