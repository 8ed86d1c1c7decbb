using UnityEngine;

/// <summary>
/// -1 error, 0 success, then EEE_NO_SLOT 1 and EEE_SAME_GEM 2.
/// </summary>
public enum ENUM_EmbedEquipFail
{
	EEE_DATA_ERROR = -1,        //数据错误
	EEE_SUCCESS = 0,            //成功
	EEE_NO_SLOT,                //没有合适的装备位置
	EEE_SAME_GEM,               //已经有相同的宝石
}
