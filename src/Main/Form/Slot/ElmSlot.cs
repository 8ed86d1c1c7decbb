/*
 * Emblem slot used both on the banner and in the bag; it also drives devour mode. One static focus
 * slot is set by Focus and cleared by UnFocus. While it is set, clicking any other checkable slot
 * flips that slot's check mark instead of pressing it. Dragging or double-clicking sends the
 * server a swap request with the two slot indices. Dropping a bag emblem on the lock area links it
 * to a lock slot that mirrors its item data.
 */
using UnityEngine;

/** 纹章格子(元素之力): elmIndex < 1000 是战旗上的位置, > 1000 是纹章背包的位置.
 *  吞噬模式: 焦点格子(FocusSlot)的纹章吞噬勾选(isChecked)的纹章; 锁定(isLock)的纹章不被一键吞噬. */
public class ElmSlot : ItemSlot
{
    /// <summary>
    /// Shared by every ElmSlot; a non-null value means devour mode is on.
    /// </summary>
    static ElmSlot mFocus; // 吞噬模式中的焦点格子

    public int elmIndex;

    bool mCheckable;
    bool mChecked;
    ItemSlot mLock; // 锁定区中显示本纹章的格子

    public static ElmSlot FocusSlot { get { return mFocus; } }

    public bool IsEmpty { get { return Obj == null; } }

    /// 吞噬模式中可以被勾选
    public bool isCheckable
    {
        get { return mCheckable; }
        set
        {
            mCheckable = value;
            // Making a slot uncheckable also clears its check, so no slot stays checked after it
            // stops being eligible.
            if (!value)
            {
                isChecked = false;
            }
        }
    }

    /// 吞噬模式中被勾选
    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            // Assigning true has no effect on a slot that is not checkable. The "check" child,
            // when present, is shown or hidden to match the stored value.
            mChecked = value && mCheckable;
            Transform check = cachedTransform.Find("check");
            if (check != null)
            {
                check.gameObject.SetActive(mChecked);
            }
        }
    }

    /// 锁定: 锁定区中显示本纹章的格子(未锁定为空); 重新设置时刷新锁定区的显示
    public ItemSlot isLock
    {
        get { return mLock; }
        set
        {
            mLock = value;
            // The emblem is copied into the lock slot only when both exist. Assigning null just
            // forgets the link and leaves the lock slot's item alone; UnLockElm is what empties
            // it.
            if (mLock && Obj)
            {
                mLock.AddObj(Obj.Data);
            }
        }
    }

    /// 设为吞噬模式的焦点格子
    public void Focus()
    {
        mFocus = this;
        Toggle(true);
    }

    /// 退出吞噬模式
    public static void UnFocus()
    {
        if (mFocus)
        {
            mFocus.Toggle(false);
        }
        mFocus = null;
    }

    /// 解除锁定
    public void UnLockElm()
    {
        BaseTip.Hide(null);
        if (mLock)
        {
            mLock.RemoveObj();
        }
        mLock = null;
    }

    /// 纹章离开格子(被吞噬、移走): 空格子不再被勾选
    public override void RemoveObj(GameObject parent = null)
    {
        base.RemoveObj(parent);
        if (IsEmpty)
        {
            isCheckable = false;
        }
    }

    /// 格子可用/不可用(未开启的格子)
    public void Enable(bool bEnable)
    {
        if (Back != null)
        {
            Back.color = bEnable ? Color.white : Color.grey;
        }
    }

    protected override void OnClick()
    {
        // 吞噬模式: 勾选/取消被吞噬的纹章
        if (mFocus != null && mFocus != this && mCheckable)
        {
            isChecked = !isChecked;
            return;
        }
        base.OnClick();
    }

    void OnDoubleClick()
    {
        ElmWndPower wnd = MasterWnd.Wnd as ElmWndPower;
        // Only an active slot outside devour mode swaps; FindSlotToSwap chooses the destination.
        if (wnd && bActivate && mFocus == null)
        {
            ElmSlot dst = wnd.FindSlotToSwap(this);
            if (dst)
            {
                SendEquip(dst);
            }
        }
    }

    // 拖到战旗/背包的格子上: 装备或卸下; 拖到锁定区: 锁定
    protected override void ReleaseItem(Item o, Collider col)
    {
        ElmSlot dst = col != null ? col.GetComponent<ElmSlot>() : null;
        ItemSlot lockSlot = col != null ? col.GetComponent<ItemSlot>() : null;
        ElmWndPower wnd = MasterWnd.Wnd as ElmWndPower;
        if (dst && dst != this && dst.bActivate)
        {
            SendEquip(dst);
        }
        else if (!dst && lockSlot && wnd && lockSlot.cachedTransform.parent == wnd.goLock.transform)
        {
            // Emblems on the banner cannot be locked. Indices of 1000 and above take the lock
            // path.
            if (elmIndex < 1000)
            {
                Toast.Show(UILabelEx.Get(GSTR.ERR_LockElm_Equipped));
            }
            else
            {
                isLock = lockSlot;
            }
        }
        // Whatever the drop target was, the base release then puts the dragged object back into
        // this slot.
        base.ReleaseItem(o, col);
    }

    // 请求交换两个格子的纹章
    void SendEquip(ElmSlot dst)
    {
        ElmWndPower wnd = MasterWnd.Wnd as ElmWndPower;
        CMD_G_EquipElm st = new CMD_G_EquipElm();
        st.dwUserID = PlayerData.MyData.UserID;
        // With no ElmWndPower open, the flag type sent is 0.
        st.iType = wnd ? wnd.getFlagType() : 0;
        st.iSlotFrom = elmIndex;
        st.iSlotTo = dst.elmIndex;
        ElmPowerEventSender.Sender.SendEquipElement(st);
    }
}
