using UnityEngine;

/** 装备格子(人物/宠物身上的装备): itemIndex 是装备位置 */
public class EquipSlot : BagSlot
{
}
