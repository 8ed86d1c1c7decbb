using UnityEngine;

/// <summary>
/// ECC_NO_DIAMOND follows 0 implicitly, so its value is 1.
/// </summary>
public enum ENUM_ClearCDFail
{
	ECC_DATA_ERROR = -1,	//数据错误
	ECC_SUCCESS = 0,		//成功
	ECC_NO_DIAMOND,			//没有足够的钻石
}
