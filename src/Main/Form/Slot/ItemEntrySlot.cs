using UnityEngine;

/** 铁匠铺(强化/镶嵌)道具列表中的一行: 道具格子和道具名称 */
public class ItemEntrySlot : ItemSlot
{
    public UILabel lbName;

    public override Item AddObj(CMD_G_ItemData data, GameObject parent = null)
    {
        Item item = base.AddObj(data, parent);
        if (parent == null || parent == gameObject)
        {
            UpdateInfo(item);
        }
        return item;
    }

    /// 显示道具的名称(装备带强化等级)
    public void UpdateInfo(Item item)
    {
        if (lbName == null || item == null)
        {
            return;
        }
        G_ItemBase itBase = item.Base;
        int level = 0;
        if (itBase.iTID == (int)Item.Type.EQUIPMENT)
        {
            level = Item.GetEquipData(item.Data.key).iLevel;
        }
        Item.InitName(lbName, ref itBase, level);
    }
}
