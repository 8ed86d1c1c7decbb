using UnityEngine;

/// <summary>
/// Codes 1 to 3; UPGRADE_ITEM_DATA is 3.
/// </summary>
public enum ENUM_PET_UPGRADE
{
	UPGRADE_ITEM_NUM = 1,		//数数不足
	UPGRADE_ITEM_ERR,			//材料错误
	UPGRADE_ITEM_DATA,			//数据错误
}
