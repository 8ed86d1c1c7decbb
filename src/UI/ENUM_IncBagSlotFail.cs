using UnityEngine;

/// <summary>
/// EIB_SUCCESS is 0 by following -1; EIB_NO_MORE is 2.
/// </summary>
public enum ENUM_IncBagSlotFail
{
	EIB_DATA_ERROR = -1,    //数据错误
	EIB_SUCCESS,            //成功
	EIB_NO_DIAMOND,         //钻石不足
	EIB_NO_MORE,            //已经购买达到最大值
}
