/*
 * Builds the item list on the left of forge windows. InitEquipments records the allowed item types
 * and passes every backpack item to InsertSiftItem. InsertSiftItem creates one slot per matching
 * item and places it by running count through AsignSlot. mTypes must be set by InitEquipments
 * first, since a null type list rejects every item.
 */
using System;
using UnityEngine;

/// <summary>
/// 锻造类窗口(强化, 镶嵌...)的基类: 左边按道具类型筛选出的背包道具列表(pnChip, 每项一个 ItemEntrySlot),
/// 功能未开启时提示并关闭.
/// </summary>
public class ForgeWnd : MasterWnd
{
	const int COLUMNS = 2;			// 列表的列数
	const int ROWS = 4;				// 每页的行数
	const float ENTRY_WIDTH = 200f;
	const float ENTRY_HEIGHT = 80f;

	public UILabel WindowName;		// 窗口标题
	public UIPanel pnChip;			// 道具列表

	protected UISwitchablePanel switchablePanel;
	/// 列表中的道具格子(道具位置 -> ItemEntrySlot)
	protected XMap<int, object> dictItemEntry = new XMap<int, object>();
	int[] mTypes;

	/// 列出背包中这些类型(G_ItemBase.iTID)的道具
	protected void InitEquipments(int[] types)
	{
		mTypes = types;
		switchablePanel = pnChip.GetComponent<UISwitchablePanel>();
		foreach (CMD_G_ItemData data in PlayerData.MyData.GetDict((int)MASTER_DATA.ITEM).Values)
		{
			InsertSiftItem(data);
		}
		if (switchablePanel != null)
		{
			switchablePanel.ResetPosition();
		}
	}

	/// 道具是要列出的类型时加到列表末尾
	protected void InsertSiftItem(CMD_G_ItemData data)
	{
		// Skips empty entries and items whose backpack position is already listed, so inserting
		// the same item again adds no duplicate.
		if (data.iID == 0 || data.iCount == 0 || mTypes == null || dictItemEntry.ContainsKey(data.iIndex))
		{
			return;
		}
		G_ItemBase itBase = Item.GetBase(data.iID);
		if (Array.IndexOf(mTypes, itBase.iTID) < 0)
		{
			return;
		}
		GameObject go = AssetBundleLoader.AddChild(pnChip.gameObject, ItemEntrySlot.PATH);
		ItemEntrySlot slot = go.GetComponent<ItemEntrySlot>();
		slot.name = data.iIndex.ToString();
		slot.AddObj(data);
		// The count is read before the Add, so it is the new slot's 0-based cell index.
		AsignSlot(slot, dictItemEntry.Count);
		dictItemEntry.Add(data.iIndex, slot);
	}

	/// 把格子放到列表的第 idx 格(按页排列)
	protected void AsignSlot(ItemEntrySlot slot, int idx)
	{
		// Each page holds 8 cells in 2 columns, and pages lie side by side. Example: idx 9 gives
		// page 1, n 1, so x = 1*2*200 + 1*200 = 600 and y = 0.
		int page = idx / (COLUMNS * ROWS);
		int n = idx % (COLUMNS * ROWS);
		slot.cachedTransform.localPosition = new Vector3(page * COLUMNS * ENTRY_WIDTH + (n % COLUMNS) * ENTRY_WIDTH,
			-(n / COLUMNS) * ENTRY_HEIGHT, slot.cachedTransform.localPosition.z);
	}
}
