using System.Collections.Generic;

/// <summary>
/// 全局通用方法: 花费/奖励组(G_CostRewardGroup)与属性奖励(G_AttributesReward)
/// </summary>
public partial class GlobalMethod
{
    /// <summary>花费/奖励组(G_CostRewardGroup)中的资源和物品</summary>
    public static void PickCostReward(int iGroupID, List<G_Resource> listRes, List<G_Resource> listItem)
    {
        G_CostRewardGroup group = new G_CostRewardGroup();
        if (FightTeamStructs.G_GetCostRewardGroup(iGroupID, ref group) == 0)
            return;
        foreach (TeamResoure res in group.res)
        {
            if (res.iID != 0)
                listRes.Add(new G_Resource() { iID = res.iID, iCount = res.iNum });
        }
        foreach (TeamItem item in group.item)
        {
            if (item.iID != 0)
                listItem.Add(new G_Resource() { iID = item.iID, iCount = item.iNum });
        }
    }

    /// <summary>花费组中的花费(组里为负数)是否足够, 不够时(bShow)提示</summary>
    public static bool CalcLackResource(int iGroupID, bool bShow = true)
    {
        List<G_Resource> listRes = new List<G_Resource>();
        List<G_Resource> listItem = new List<G_Resource>();
        PickCostReward(iGroupID, listRes, listItem);
        List<LackRes> need = new List<LackRes>();
        foreach (G_Resource res in listRes)
        {
            if (res.iCount < 0)
                need.Add(new LackRes(0, res.iID, -res.iCount));
        }
        foreach (G_Resource item in listItem)
        {
            if (item.iCount < 0)
                need.Add(new LackRes(1, item.iID, -item.iCount));
        }
        LackRes[] lack = need.ToArray();
        return MasterData.CalcLackResource(ref lack, bShow);
    }

    /// <summary>属性奖励(G_AttributesReward)的文字, 如 "攻击力+10 防御力+5"</summary>
    public static string CalcAttrReward(int iRewardID)
    {
        G_AttributesReward reward = new G_AttributesReward();
        if (ScriptInfo.G_GetAttributesReward(iRewardID, ref reward) == 0)
            return string.Empty;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        int[] types = { reward.iResType1, reward.iResType2, reward.iResType3, reward.iResType4 };
        float[] values = { reward.fResNum1, reward.fResNum2, reward.fResNum3, reward.fResNum4 };
        for (int i = 0; i < types.Length; i++)
        {
            string name;
            if (types[i] != 0 && GWord.dictAttrType.TryGetValue(types[i], out name))
                sb.Append(sb.Length > 0 ? " " : string.Empty).Append(UILabelEx.Get(name)).Append("+").Append(values[i]);
        }
        return sb.ToString();
    }
}
