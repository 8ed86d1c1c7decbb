/*
 * Setting AutoSelected shows that item in the selection slot and writes its name to the label.
 */
using UnityEngine;

/// <summary>
/// 合成窗口(WndDesign): 图纸/材料/宝石碎片合成; AutoSelected 打开时选中的道具.
/// </summary>
public class EquipDesignWnd : MasterWnd
{
    public ItemSlot slotSelected;
    public UILabel lbName;

    int mSelected;

    /// 打开时选中的道具ID
    public int AutoSelected
    {
        get { return mSelected; }
        set
        {
            mSelected = value;
            CMD_G_ItemData data = new CMD_G_ItemData();
            data.iID = value;
            // -1 lies outside the bag positions, which start at 101, so this data belongs to no
            // bag slot.
            data.iIndex = -1;
            slotSelected.AddObj(data);
            G_ItemBase itBase = Item.GetBase(value);
            Item.InitName(lbName, ref itBase);
        }
    }
}
