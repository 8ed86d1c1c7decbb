/*
 * Slot holding an Item loaded from the Item prefab. A click toggles the press state, shows the
 * item tooltip in the temp panel, and asks the open master window to show the item's tip.
 */
using UnityEngine;

/** 道具格子: 对象是Item(CMD_G_ItemData) */
public class ItemSlot : Slot<Item, CMD_G_ItemData>
{
    public const string PATH = "DynamicPrefabs/UIUnit/ItemSlot";

    public override string strObj { get { return "DynamicPrefabs/UIUnit/Item"; } }

    // 点击: 按下格子, 显示道具提示
    protected override void OnClick()
    {
        base.OnClick();
        BaseTip.Hide(null);
        Item item = this.Obj;
        if (item != null)
        {
            // The tooltip is anchored to the Bg child when one exists, otherwise to the slot
            // itself.
            Transform frame = this.cachedTransform.Find("Bg");
            if (null == frame)
            {
                frame = this.cachedTransform;
            }
            item.ToolTip(Unit.goTemp, frame, true);
            if (MasterWnd.Wnd != null)
            {
                MasterWnd.Wnd.ShowItemTip(item);
            }
        }
    }

    /// 在parent下加载道具格子, 放入道具(index, id, count)
    public static void Create(GameObject parent, int index, int id, int count, DelegateCreated onCreated = null)
    {
        Create<ItemSlot>(parent, new CMD_G_ItemData() { iIndex = index, iID = id, iCount = count }, PATH, onCreated);
    }
}
