using System;

/// <summary>
/// 游戏的计算公式: 战斗力, 道具售价/强化花费, 冷却, 事件奖励, 宠物技能学习概率.
/// </summary>
public static class ScriptMethod
{
    /// 战斗力: 基础属性加权, 各种几率按比例加成
    public static int G_GetFightingPower(int hp, int mp, int attack, int defence, int strength, int agility, int intellect, int spirit,
        float hitRate, float dodgeRate, float critRate, float resilient, float dmgInc, float dmgDec, float hpPercent, float extra)
    {
        float basePower = hp * 0.2f + mp * 0.2f + attack * 2f + defence * 1.5f + (strength + agility + intellect + spirit) * 1f;
        float rate = 1f + hitRate + dodgeRate + critRate + resilient + dmgInc + dmgDec + hpPercent;
        return (int)Math.Round(basePower * rate + extra);
    }

    /// 战旗(纹章)战斗力
    public static int G_GetFightingFlagPower(int hp, int mp, int attack, int defence, int strength, int agility, int intellect, int spirit,
        float hitRate, float dodgeRate, float critRate, float resilient, float dmgInc, float dmgDec, float hpPercent)
    {
        return G_GetFightingPower(hp, mp, attack, defence, strength, agility, intellect, spirit,
            hitRate, dodgeRate, critRate, resilient, dmgInc, dmgDec, hpPercent, 0f);
    }

    /// 道具售价: 装备按强化等级加价
    public static int G_GetItemSell(int sellPrice, int level, float coefficient1, float coefficient2)
    {
        return (int)(sellPrice + level * coefficient1 * sellPrice * 0.1f + level * level * coefficient2);
    }

    /// 把装备从 level 级强化一级的金币
    public static int G_GetItemStrengthenGold(int level, float coefficient1, float coefficient2)
    {
        int next = level + 1;
        return (int)(100f * next * coefficient1 + 10f * next * next * coefficient2);
    }

    /// 强化一次增加的冷却时间(秒)
    public static float G_CalcSmithingCooldown(int level)
    {
        return 60f * (level + 1);
    }

    /// 消除剩余冷却的钻石(负数): 每分钟 fMin, 最多 fMax
    public static int G_CalcClearCDCost(float fMin, float fMax, int leftSeconds)
    {
        float cost = (float)Math.Ceiling(leftSeconds / 60f) * fMin;
        if (cost > fMax)
        {
            cost = fMax;
        }
        return -(int)cost;
    }

    /// 事件奖励: 基础值 x 领主等级 x 内政加成
    public static int G_GetEventFinishAward(float fBase, int grade, float rat)
    {
        return (int)(fBase * grade * (1f + rat));
    }

    /// 宠物学技能的成功率
    public static float G_GetPetLearnSkill(float coefficient, float value, float min)
    {
        float rate = coefficient * value;
        return rate < min ? min : rate;
    }

    /// 宠物技能升级的成功率
    public static float G_GetPetSkillUpGrade(float baseRate, float valueNext, float value, float min)
    {
        float rate = valueNext > 0f ? baseRate * value / valueNext : baseRate;
        return rate < min ? min : rate;
    }
}
