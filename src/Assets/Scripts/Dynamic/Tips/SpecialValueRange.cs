/// <summary>
/// G_ValueRange 中有特殊用途的项
/// </summary>
public enum SpecialValueRange
{
    SVR_EXP_EXTRATION = 102,    //纹章吞噬的经验提取比例
    SVR_JOIN_TEAM_LV = 909,     //加入战队需要的领主等级
}
