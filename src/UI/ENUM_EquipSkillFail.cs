using UnityEngine;

/// <summary>
/// After 0, EES_NO_SKILL is 1, EES_NO_NEED 2, EES_POS_ERROR 3.
/// </summary>
public enum ENUM_EquipSkillFail
{
	EES_DATA_ERROR = -1,        //数据错误
	EES_SUCCESS = 0,            //成功
    EES_NO_SKILL,               //没有技能
	EES_NO_NEED,                //缺少材料件
	EES_POS_ERROR,              //技能栏位错误	
}
