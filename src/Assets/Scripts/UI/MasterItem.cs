/*
 * Builds one slot per bag position when the window opens and refreshes a slot when an item record
 * changes. The static helpers read the item map from PlayerData. Bag positions run from 101 to 100
 * plus the master's iBagSlot, and the ID queries ignore items at lower positions.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 背包窗口(WndItem): 背包的格子(位置 101 起, 共 iBagSlot 格)各一个 BagSlot; 道具数据变化时刷新那一格.
/// 静态方法查背包: 道具数量, 空格子, 按位置/ID 找道具.
/// </summary>
public class MasterItem : MasterWnd
{
    public const int BAG_START = 100;   // 背包位置从 BAG_START + 1 开始
    const int COLUMNS = 5;
    const float SLOT_SIZE = 68f;

    XMap<int, BagSlot> dictSlot = new XMap<int, BagSlot>();

    static XMap<long, ValueType> Items
    {
        get
        {
            XMap<long, ValueType> items = PlayerData.MyData == null ? null : PlayerData.MyData.GetDict((int)MASTER_DATA.ITEM);
            // Falls back to a new empty map, so the static queries still work before player data
            // exists. Writes to that map are not kept.
            return items ?? new XMap<long, ValueType>();
        }
    }

    static int BagSlotCount
    {
        get { return PlayerData.MyData == null ? 0 : PlayerData.MyData.GetData<CMD_G_MasterData>((int)MASTER_DATA.MASTER).iBagSlot; }
    }

    /// 背包中道具 id 的总数
    public static int GetItemCount(int id)
    {
        int count = 0;
        foreach (CMD_G_ItemData data in Items.Values)
        {
            // Only bag positions count: stacks of 20 and 5 give 25.
            if (data.iID == id && data.iIndex > BAG_START)
                count += data.iCount;
        }
        return count;
    }

    /// start 之后背包空格子的个数
    public static int CalcEmptySlot(int start)
    {
        int used = 0;
        foreach (CMD_G_ItemData data in Items.Values)
        {
            // Counts occupied positions from start + 1 to start + BagSlotCount and returns the
            // slot count minus that number.
            if (data.iIndex > start && data.iIndex <= start + BagSlotCount && data.iID != 0)
                used++;
        }
        return BagSlotCount - used;
    }

    /// start 之后第一个空格子的位置(没有时为 0)
    public static int SearchEmptySlot(int start)
    {
        for (int i = start + 1; i <= start + BagSlotCount; i++)
        {
            ValueType v;
            // A position with no entry, or with item ID 0, is empty. Example: with 3 slots and 101
            // and 103 filled, the result is 102.
            if (!Items.TryGetValue(i, out v) || ((CMD_G_ItemData)v).iID == 0)
                return i;
        }
        return 0;
    }

    /// 位置 index 的道具, 返回它的数量(没有时为 0)
    public static int SearchItemData(int index, ref CMD_G_ItemData data)
    {
        ValueType v;
        if (Items.TryGetValue(index, out v))
        {
            data = (CMD_G_ItemData)v;
            return data.iCount;
        }
        // A missing position yields a default item and 0. An entry whose count is 0 also returns
        // 0.
        data = new CMD_G_ItemData();
        return 0;
    }

    /// 背包中道具 id 的各堆
    public static void SearchItemData(int id, List<CMD_G_ItemData> items)
    {
        // Appends to items without clearing it first.
        foreach (CMD_G_ItemData data in Items.Values)
        {
            if (data.iID == id && data.iIndex > BAG_START)
                items.Add(data);
        }
    }

    /// 窗口的临时面板(Unit.goTemp): 道具提示放在这里
    protected override void Init(object param = null)
    {
        Unit.CreateSubPanel(gameObject);
        base.Init(param);
    }

    protected override IEnumerator InitDisplay()
    {
        // Any yield that is not a Unity instruction waits one frame before the slots are built.
        yield return 1;

        for (int i = 0; i < BagSlotCount; i++)
        {
            int index = BAG_START + 1 + i;
            GameObject go = AssetBundleLoader.AddChild(pnClip.gameObject, ItemSlot.PATH);
            BagSlot slot = go.GetComponent<BagSlot>();
            slot.name = index.ToString();
            slot.itemIndex = index;
            // Five columns, 68 units apart: i = 7 lands at column 2, row 1, which is (136, -68).
            slot.cachedTransform.localPosition = new Vector3((i % COLUMNS) * SLOT_SIZE, -(i / COLUMNS) * SLOT_SIZE, 0f);
            dictSlot.Add(index, slot);
            CMD_G_ItemData data = new CMD_G_ItemData();
            if (SearchItemData(index, ref data) > 0 && data.iID != 0)
                slot.AddObj(data);
        }
    }

    public override void UpdateDisplay(object obj)
    {
        if (obj is CMD_G_ItemData)
        {
            CMD_G_ItemData data = (CMD_G_ItemData)obj;
            BagSlot slot;
            // Positions without a slot, such as any beyond those created when the window opened,
            // are ignored. An item ID of 0 or a count of 0 empties the slot.
            if (dictSlot.TryGetValue(data.iIndex, out slot))
            {
                if (data.iID == 0 || data.iCount == 0)
                    slot.RemoveObj();
                else
                    slot.AddObj(data);
            }
        }
    }
}
