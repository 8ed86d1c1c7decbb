/*
 * Pure formulas with no shared state. Fighting power is a weighted sum of stats, rounded, and
 * flags get half of it. The strengthening cost feeds the sell price. The file also covers pet
 * skill success rates, event rewards, the smithing cooldown and the diamond cost of clearing it.
 * Costs come back as negative numbers, so callers negate them to get a positive amount.
 */
using System;

/// <summary>
/// 游戏的计算公式：战斗力、装备卖价与强化费用、宠物技能成功率、事件奖励、冷却与清除冷却的花费
/// （花费按 ScriptInfo 的约定为负数）
/// </summary>
public static class ScriptMethod
{
    //战斗力：各属性按权重相加
    public static int G_GetFightingPower(int iHP, int iMana, int iAttack, int iDefence, int iPower, int iAgile, int iIntellect, int iSprite,
        float fHitRate, float fDodgeRate, float fCritRate, float fToughness, float fIncreaseDamage, float fIncreaseResist, float fHPCeiling, float fOther)
    {
        // Worked example: iAttack 100 and iDefence 50, with every other input 0, gives 100*1.5 +
        // 50*1.2 = 150 + 60 = 210.
        float f = iHP * 0.2f + iMana * 0.2f + iAttack * 1.5f + iDefence * 1.2f + (iPower + iAgile + iIntellect + iSprite) * 0.8f
            + (fHitRate + fDodgeRate + fCritRate + fToughness) * 100f + (fIncreaseDamage + fIncreaseResist + fHPCeiling) * 100f + fOther;
        // The float widens to double, and Math.Round defaults to round-half-to-even, so 210.5
        // becomes 210 and 211.5 becomes 212.
        return (int)Math.Round(f);
    }

    //战旗的战斗力：同样的属性，战旗只计一半
    public static int G_GetFightingFlagPower(int iHP, int iMana, int iAttack, int iDefence, int iPower, int iAgile, int iIntellect, int iSprite,
        float fHitRate, float fDodgeRate, float fCritRate, float fToughness, float fIncreaseDamage, float fIncreaseResist, float fHPCeiling, float fOther = 0f)
    {
        // Integer division truncates, so a full power of 211 gives a flag power of 105.
        return G_GetFightingPower(iHP, iMana, iAttack, iDefence, iPower, iAgile, iIntellect, iSprite,
            fHitRate, fDodgeRate, fCritRate, fToughness, fIncreaseDamage, fIncreaseResist, fHPCeiling, fOther) / 2;
    }

    //强化到 iLevel 级花费的金币(负数)
    public static int G_GetItemStrengthenGold(int iLevel, float fGoldCoefficient1, float fGoldCoefficient2)
    {
        // Ceiling is taken before the sign flip, so fractional costs round up in size. Example:
        // coefficients 10 and 50 at level 3 give 90 + 150 = 240, returned as -240.
        return -(int)Math.Ceiling(fGoldCoefficient1 * iLevel * iLevel + fGoldCoefficient2 * iLevel);
    }

    //装备卖价：基础卖价加上强化所花金币的一成
    public static int G_GetItemSell(int iSellPrice, int iLevel, float fGoldCoefficient1, float fGoldCoefficient2)
    {
        int spent = 0;
        // Sums the cost of every level from 1 to iLevel. Zero or a negative iLevel skips the loop
        // and returns the base price. Example: coefficients 10 and 50 at level 2 give 60 + 140 =
        // 200 spent.
        for (int i = 1; i <= iLevel; i++)
        {
            spent -= G_GetItemStrengthenGold(i, fGoldCoefficient1, fGoldCoefficient2);
        }
        // Integer division truncates the refund, so 200 spent adds 20 and 199 spent adds 19.
        return iSellPrice + spent / 10;
    }

    //宠物学新技能的成功率：技能栏系数乘基础成功率，技能越强越难
    public static float G_GetPetLearnSkill(float fSkillCoefficient, float fSkillValue, float fBaseRate)
    {
        // Math.Max keeps the divisor at least 1, so a skill value of 0 or less cannot divide by
        // zero. Example: coefficient 1, base 0.5, skill value 2 gives 0.25. The result is not
        // clamped.
        return fSkillCoefficient * fBaseRate / Math.Max(1f, fSkillValue);
    }

    //宠物技能升级的成功率：保底成功率加上两个技能强弱之比
    public static float G_GetPetSkillUpGrade(float fMinRate, float fEatSkillValue, float fSkillValue, float fBaseRate)
    {
        // Example: min 0.1, base 0.5, eaten skill 4, own skill 2 gives 0.1 + 1.0 = 1.1. Nothing
        // caps the result at 1.
        return fMinRate + fBaseRate * fEatSkillValue / Math.Max(1f, fSkillValue);
    }

    //事件完成奖励：系数乘领主等级乘内政加成
    public static int G_GetEventFinishAward(float fCoefficient, int iGrade, float fRat)
    {
        // The cast truncates toward zero, so 1.5 * grade 3 * 1.1 = 4.95 gives a reward of 4.
        return (int)(fCoefficient * iGrade * fRat);
    }

    //强化装备后铁匠铺增加的冷却(秒)：每级一分钟
    public static float G_CalcSmithingCooldown(int iLevel)
    {
        // Example: level 5 gives 300 seconds.
        return iLevel * 60f;
    }

    //清除冷却的钻石花费(负数)：每分钟 fMinVal 钻石，最多 fMaxVal
    public static int G_CalcClearCDCost(float fMinVal, float fMaxVal, int iLeftTime)
    {
        // Partial minutes round up before the cap applies. Example: 61 seconds left at 2 per
        // minute gives ceiling(2.03) = 3, so the result is -3 unless fMaxVal is lower.
        return -(int)Math.Min(fMaxVal, Math.Ceiling(iLeftTime / 60f * fMinVal));
    }
}
