using UnityEngine;

/// <summary>
/// Codes 1 to 4; PET_SKILL_GRADE is 4.
/// </summary>
public enum ENUM_PET_SKILL_UPGARDE
{
	PET_SKILL_DATA = 1,		//数据错误
	PET_SKILL_MAX,			//数数达到最大值
	PET_SKILL_COST,			//花费资源不足
	PET_SKILL_GRADE,		//技能幻境等级不足
}
