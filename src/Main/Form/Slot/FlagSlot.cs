/*
 * Banner emblem slot that can be made view-only by destroying its drag component and turning off
 * drag movement.
 */
using UnityEngine;

/** 战旗上的纹章格子 */
public class FlagSlot : ElmSlot
{
    /// 只看不动(查看别人的战旗): 去掉拖动
    public void RemoveDrag()
    {
        if (dragObj)
        {
            Destroy(dragObj);
        }
        dragObj = null;
        MvToggle = BaseSlot.MoveToggle.None;
    }
}
