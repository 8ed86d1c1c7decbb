using UnityEngine;

/// <summary>
/// -1 error, 0 success, then ELS_NO_POINT 1 to ELS_NO_NEED 3.
/// </summary>
public enum ENUM_LearnSkillFail
{
	ELS_DATA_ERROR = -1,        //数据错误
	ELS_SUCCESS = 0,            //成功
	ELS_NO_POINT,               //技能点不足
	ELS_NO_GRADE,               //玩家等级不足
	ELS_NO_NEED,                //缺少材料
}
