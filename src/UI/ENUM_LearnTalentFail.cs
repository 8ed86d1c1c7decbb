using UnityEngine;

/// <summary>
/// -1 error, 0 success, then ELT_NO_POINT 1 to ELT_NO_NEED 4.
/// </summary>
public enum ENUM_LearnTalentFail
{
	ELT_DATA_ERROR = -1,        //数据错误
	ELT_SUCCESS = 0,            //成功学习
	ELT_NO_POINT,               //无天赋点
	ELT_NO_PREV_TALENT,         //无前置天赋
	ELT_NO_MASTER_GRADE,        //无大师等级
	ELT_NO_NEED,                //材料不足
}
