/*
 * Loads one BossRankingInfo row prefab under parent through AssetBundleLoader, fills it in the
 * load callback, and then hands it to the optional onCreated.
 */
using UnityEngine;

/// <summary>
/// BOSS伤害排行榜: 一行一个玩家(BossRankingInfo)
/// </summary>
public static class WorldBossRankingList
{
    public const string PATH = "DynamicPrefabs/UIUnit/BossRankingInfo";

    /// 在 parent 下加一行; bClear 为 true 时先清掉已有的行
    public static void Create(GameObject parent, CMD_G_WorldBossUserInfo info, AssetBundleLoader.DelegateAdded onCreated, bool bClear)
    {
        if (bClear)
        {
            // To rebuild a list, pass true for the first row only; passing true on later calls
            // removes the rows added before.
            GlobalMethod.DestroyChildren(parent.transform);
        }
        AssetBundleLoader.AddChild(parent, PATH, null, (go) =>
        {
            go.GetComponent<BossRankingInfo>().Init(info);
            if (onCreated != null)
            {
                onCreated(go);
            }
        });
    }
}
