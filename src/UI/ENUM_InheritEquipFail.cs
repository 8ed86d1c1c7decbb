using UnityEngine;

/// <summary>
/// -1 error, 0 success, EIE_NO_SRC 1, EIE_NO_DIFF 2.
/// </summary>
public enum ENUM_InheritEquipFail
{
	EIE_DATA_ERROR = -1,        //数据错误
	EIE_SUCCESS = 0,            //成功
	EIE_NO_SRC,                 //源装备没有选择
	EIE_NO_DIFF,                //两件装备相同
}
