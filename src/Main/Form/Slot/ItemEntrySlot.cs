/*
 * Row in the blacksmith item list. After the base slot places an item, the name label is
 * rewritten; equipment and pet equipment also show their enhancement level. A double-click is
 * forwarded to the embed window.
 */
using UnityEngine;

/** 铁匠铺(强化/镶嵌)道具列表中的一行: 道具格子和道具名称 */
public class ItemEntrySlot : SiftSlot
{
    public new const string PATH = "DynamicPrefabs/UIUnit/ItemEntrySlot";

    public UILabel lbName;

    public override Item AddObj(CMD_G_ItemData data, GameObject parent = null)
    {
        Item item = base.AddObj(data, parent);
        // The name is refreshed only when the item lands in this row. A copy placed in another
        // parent, such as the drag panel, leaves the label as it is.
        if (parent == null || parent == gameObject)
        {
            UpdateInfo(item);
        }
        return item;
    }

    // 双击宝石: 镶嵌到装备的空孔中
    void OnDoubleClick()
    {
        MasterEmbed wnd = MasterWnd.Wnd as MasterEmbed;
        if (wnd != null)
        {
            wnd.OnDoubleClickGem(this);
        }
    }

    /// 显示道具的名称(装备、宠物装备带强化等级)
    public void UpdateInfo(Item item)
    {
        if (lbName == null || item == null)
        {
            return;
        }
        G_ItemBase itBase = item.Base;
        int level = 0;
        if (itBase.iTID == (int)Item.Type.EQUIPMENT || itBase.iTID == (int)Item.Type.PET_SLOT)
        {
            level = Item.GetEquipData(item.Data.key).iLevel;
        }
        Item.InitName(lbName, ref itBase, level);
    }
}
