/// <summary>
/// G_ValueRange 中有特殊用途的项
/// </summary>
public enum SpecialValueRange
{
    SVR_JOIN_TEAM_LV = 909,     //加入战队需要的领主等级
}
