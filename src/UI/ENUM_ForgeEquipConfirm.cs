using UnityEngine;

/// <summary>
/// Starts at 0 with EFEC_TEMP_SUCCESS; EFEC_DELETE is 3.
/// </summary>
public enum ENUM_ForgeEquipConfirm
{
	EFEC_TEMP_SUCCESS = 0,      //临时成功
	EFEC_CANCLE,                //取消
	EFEC_REPLACE,               //替换
	EFEC_DELETE,                //删除
}
