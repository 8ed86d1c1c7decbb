/*
 * Static lookup tables that turn numeric game IDs into Chinese display names. Attribute types,
 * resource types and equipment parts are kept in XMap tables keyed by ID. The enchant slot names
 * sit in a plain list read by position, index 0 to 2.
 */
using System.Collections.Generic;

/// <summary>
/// 游戏用词: 属性名(ScriptInfo.VALUE_TYPE_* -> 名称), 资源名(资源ID -> 名称), 装备部位名, 附魔栏位名
/// </summary>
public static class GWord
{
    /// <summary>
    /// Attribute keys run from 12 to 36 without gaps, then 41, 42 and 48. An ID outside these, such
    /// as 40, has no name here.
    /// </summary>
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
        {12, "等级"},
        {22, "命中率"},
        {23, "闪避率"},
        {24, "暴击率"},
        {25, "免爆"},
        {26, "伤害加成"},
        {27, "伤害减免"},
        {28, "速度"},
        {29, "暴击效果"},
        {30, "闪避效果"},
        {31, "专精效果"},
        {32, "吞噬概率"},
        {33, "吞噬额外经验"},
        {36, "真实伤害"},
    };

    /// <summary>
    /// Resource keys start at 0, and none of them is also a key of the attribute table.
    /// </summary>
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
        {0, "笑脸"},
        {10, "经验"},
        {11, "声望"},
        {46, "VIP经验"},
    };

    /// 装备部位名(G_Equipment.iEID -> 名称)
    public static readonly XMap<int, string> dictEquipType = new XMap<int, string>
    {
        {11, "头盔"},
        {12, "铠甲"},
        {13, "护手"},
        {14, "鞋子"},
        {15, "武器"},
        {16, "饰品"},
    };

    /// 附魔栏位名(栏位 1~3)
    public static readonly List<string> liEnchantIdx = new List<string> { "第一栏", "第二栏", "第三栏" };
}
