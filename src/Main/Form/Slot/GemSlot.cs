/*
 * Gem socket slot whose only addition is greying its background when the socket is disabled.
 */
using UnityEngine;

/** 装备上的宝石孔(镶嵌) */
public class GemSlot : ItemSlot
{
    /// 宝石孔可用/不可用(装备没有这个孔)
    public void Enable(bool bEnable)
    {
        if (Back != null)
        {
            Back.color = bEnable ? Color.white : Color.grey;
        }
    }
}
