using UnityEngine;

/// <summary>
/// -1 error, 0 success, then 1 to 4 up to EFE_CANNOT_FORGE.
/// </summary>
public enum ENUM_ForgeEquipFail
{
	EFE_DATA_ERROR = -1,    //数据错误
	EFE_SUCCESS = 0,        //成功
	EFE_NO_GOLD,            //金币不足
	EFE_NO_DIAMOND,         //钻石不足
	EFE_NO_ITEM,            //缺少材料
	EFE_CANNOT_FORGE,       //不能锻造
}
