using System.Collections.Generic;

/// <summary>
/// 游戏用词: 属性名(ScriptInfo.VALUE_TYPE_* -> 名称), 资源名(资源ID -> 名称)
/// </summary>
public static class GWord
{
    public static readonly XMap<int, string> dictAttrType = new XMap<int, string>
    {
        {13, "生命值"},
        {14, "生命百分比"},
        {15, "魔法值"},
        {16, "攻击力"},
        {17, "防御力"},
        {18, "力量"},
        {19, "敏捷"},
        {20, "智力"},
        {21, "精神"},
        {34, "生产增益"},
        {35, "战力增益"},
        {41, "生命回复"},
        {42, "魔法回复"},
        {48, "行走速度"},
    };

    public static readonly XMap<int, string> dictResType = new XMap<int, string>
    {
        {1, "金币"},
        {2, "钻石"},
        {3, "劳动力"},
        {4, "食物"},
        {5, "体力"},
        {6, "天赋点数"},
        {43, "贡献"},
        {44, "战队资源"},
        {45, "战队道具"},
    };
}
