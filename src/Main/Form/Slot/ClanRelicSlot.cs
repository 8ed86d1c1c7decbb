/*
 * Builds one summoning-circle slot from a prefab path. Once the asset has loaded, it can put a
 * member of the player's own clan into the slot, then passes the slot to the caller's callback.
 */
using UnityEngine;

/// <summary>
/// 召唤法阵上的一格, 放一个参与召唤的战队成员 ClanMember
/// </summary>
public class ClanRelicSlot : Slot<ClanMember, CLI_ClanMember>
{
    public const string PATH = "DynamicPrefabs/UIUnit/ClanRelicSlot";

    /// 在 parent 下建一格; dwUserID 不为 0 时放入我的战队中的这个成员
    public static void Create(GameObject parent, uint dwUserID, MSlot.DelegateCreated onCreated)
    {
        Create<ClanRelicSlot>(parent, PATH, (MSlot s) =>
        {
            ClanRelicSlot slot = s as ClanRelicSlot;
            // A zero user ID or missing clan data leaves the slot empty, but the callback still
            // runs.
            if (dwUserID != 0 && ClanData.MyData != null)
            {
                slot.AddObj(new CLI_ClanMember(ClanData.MyData.ClanID, dwUserID));
            }
            if (onCreated != null)
            {
                onCreated(s);
            }
        });
    }
}
