/// <summary>
/// 城墙属性界面的技能页签
/// </summary>
public enum ButtonType
{
    ButtonType_Skill1 = 0,
    ButtonType_Skill2 = 1,
}
