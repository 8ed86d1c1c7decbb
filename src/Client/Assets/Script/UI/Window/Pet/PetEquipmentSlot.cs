/*
 * Records the clicked slot as selected. It then uses the base click when the slot is filled, or
 * opens the pet equipment window for it when empty.
 */
using UnityEngine;

/// <summary>
/// 宠物装备格子: m_SlotID 是装备位置. 点击时记下选中的位置; 有装备时显示它的提示, 空着时打开宠物装备窗口.
/// </summary>
public class PetEquipmentSlot : EquipSlot
{
    public int m_SlotID;

    protected override void OnClick()
    {
        PetData.myData.m_SelectEqupmentSlotID = m_SlotID;
        if (this.Obj == null)
        {
            WndPetEqupment.Create(m_SlotID);
        }
        else
        {
            base.OnClick();
        }
    }
}
