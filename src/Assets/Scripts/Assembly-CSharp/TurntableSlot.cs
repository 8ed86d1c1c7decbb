using UnityEngine;

/// <summary>
/// 转盘上放一个物品奖励的格子
/// </summary>
public class TurntableSlot : ItemSlot
{
	public const string PATH = "DynamicPrefabs/UIUnit/TurntableSlot";

	/// 在 parent 下放一个格子, 装 iCount 个物品 iItemID(背包位置 iIndex), 放好后调 onCreated
	public static void Create(GameObject parent, int iIndex, int iItemID, int iCount, DelegateCreated onCreated = null)
	{
		Create<TurntableSlot>(parent, new CMD_G_ItemData() { iIndex = iIndex, iID = iItemID, iCount = iCount }, PATH, onCreated);
	}
}
