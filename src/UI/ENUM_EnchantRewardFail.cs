using UnityEngine;

/// <summary>
/// -1 error, then implicit 0 success, 1 already received, 2 failure.
/// </summary>
public enum ENUM_EnchantRewardFail
{
	EER_DATA_ERROR = -1,	//数据错误
	EER_SUCCESS,		    //成功
	EER_RECEIVED,		    //已经领取
    EER_FAIL,               //失败

}
