using UnityEngine;

/// <summary>
/// Codes 1 to 4; SKILL_SAME is 4.
/// </summary>
public enum ENUM_PET_SKILL
{
	SKILL_ITEM = 1,		//物品不足
	SKILL_DATA,			//数据错误
	SKILL_GRADE,		//角色品质不足
	SKILL_SAME,			//删除之前的技能
}
