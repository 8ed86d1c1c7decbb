using UnityEngine;

/** 背包格子: itemIndex 是格子在背包中的位置 */
public class BagSlot : ItemSlot
{
    public int itemIndex;
}
