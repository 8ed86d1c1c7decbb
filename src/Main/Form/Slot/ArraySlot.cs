/*
 * Holds one deployed unit in the formation window and keeps the unit list's InArray flags matching
 * the slots. Embattle fills the slot from the list, and ReleaseItem handles a drop by putting the
 * unit back, swapping it with another slot's unit, or removing it. Both then call Refresh.
 */
using UnityEngine;

/** 布阵格子: 出阵的武将; 拖到别的布阵格子上交换位置, 拖出去下阵 */
public class ArraySlot : Slot<Army, CMD_G_ArmyInfo>
{
    public override string strObj { get { return "DynamicPrefabs/UIUnit/Army"; } }

    // 武将列表(布阵窗口的 pnClip)中的格子
    static ArmySlot FindArmySlot(int armyID)
    {
        MasterArray wnd = MasterWnd.Wnd as MasterArray;
        if (wnd == null || wnd.pnClip == null)
        {
            return null;
        }
        // List entries are found by child name, which is the army ID as text.
        Transform t = wnd.pnClip.transform.Find(armyID.ToString());
        return t != null ? t.GetComponent<ArmySlot>() : null;
    }

    static void Refresh()
    {
        MasterArray wnd = MasterWnd.Wnd as MasterArray;
        if (wnd != null)
        {
            wnd.getEmbattleArmies();
        }
    }

    /// 武将从列表(from)出阵到本格子
    public void Embattle(Army o, ArmySlot from)
    {
        // Replacing an occupant frees its list entry and skips the capacity check, since the count
        // does not grow.
        if (Obj)
        {
            ArmySlot prev = FindArmySlot(Obj.Data.iArmyID);
            if (prev)
            {
                prev.InArray = false;
            }
        }
        else if (MasterWnd.Wnd is MasterArray && ((MasterArray)MasterWnd.Wnd).getEmbattleArmies() >= (MasterArray.mIsWallArmy ? MasterArray.MaxWallNum : MasterArray.MaxEmbattle))
        {
            // 出阵人数已满
            Toast.Show(UILabelEx.Get("出战人数已满"));
            o.gameObject.SetActive(false);
            ObjectPoolManager.DestroyPooled(o.gameObject);
            return;
        }
        PutObj(o);
        from.InArray = true;
        Refresh();
    }

    protected override void ReleaseItem(Army o, Collider col)
    {
        ArraySlot dst = col != null ? col.GetComponent<ArraySlot>() : null;
        // The unit goes back here if it is dropped on this slot, or if it is the master's own unit
        // (iOccupation) dropped outside any active slot.
        if (dst == this || ((!dst || !dst.bActivate) && o.Data.iArmyID == TownMain.GetMasterInfo().iOccupation))
        {
            // 放回原处(武将自己不能下阵)
            PutObj(o);
        }
        else if (dst && dst.bActivate)
        {
            // 交换位置
            if (dst.Obj)
            {
                // Swap: the target's occupant moves into this slot first.
                PutObj(dst.Obj);
            }
            dst.PutObj(o);
        }
        else
        {
            // 下阵
            ArmySlot slot = FindArmySlot(o.Data.iArmyID);
            if (slot)
            {
                slot.InArray = false;
            }
            o.gameObject.SetActive(false);
            ObjectPoolManager.DestroyPooled(o.gameObject);
        }
        Refresh();
    }
}
