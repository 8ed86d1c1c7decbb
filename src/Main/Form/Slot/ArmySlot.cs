/*
 * A general's slot in the army list. A click shows the general's tip. Dragging makes a copy, and
 * dropping it on an active formation slot deploys the general. This class keeps its own pressed
 * record apart from other slot types, and greys the icon when the general is already deployed.
 */
using UnityEngine;

/** 武将格子(武将列表): 点击显示武将信息; 拖到布阵格子(ArraySlot)上出阵 */
public class ArmySlot : Slot<Army, CMD_G_ArmyInfo>
{
    /// <summary>
    /// Static, so one pressed general is shared by all army slots.
    /// </summary>
    static Unit mPressed;
    bool mInArray;

    /// 武将格子有自己的按下记录(元素之力、布阵窗口按它取选中的武将; 点纹章格子不改变它)
    public new static Unit goPressed
    {
        get { return mPressed; }
        protected set { mPressed = value; }
    }

    public override Unit GetPressed
    {
        get { return goPressed; }
        protected set { goPressed = value; }
    }

    public override string strObj { get { return "DynamicPrefabs/UIUnit/Army"; } }

    /// 已经在阵上(图标变灰)
    public bool InArray
    {
        get { return mInArray; }
        set
        {
            mInArray = value;
            if (Obj)
            {
                // The colour changes only when an icon object exists; the flag is stored either
                // way.
                Obj.spIcon.color = value ? Color.grey : Color.white;
            }
        }
    }

    void Awake()
    {
        // Dragging makes a copy, so the slot keeps its own icon while the copy moves.
        dragT = BaseSlot.DragType.Copy;
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (MasterWnd.Wnd != null)
        {
            MasterWnd.Wnd.ShowItemTip(Obj);
        }
    }

    // 拖到布阵格子上: 出阵(原来在那里的武将回到列表); 其它地方: 取消
    protected override void ReleaseItem(Army o, Collider col)
    {
        ArraySlot dst = col != null ? col.GetComponent<ArraySlot>() : null;
        // Deploys only onto an active formation slot, and only if this general is not already
        // deployed; any other drop returns the dragged copy to the pool.
        if (dst && dst.bActivate && !InArray)
        {
            dst.Embattle(o, this);
        }
        else
        {
            o.gameObject.SetActive(false);
            ObjectPoolManager.DestroyPooled(o.gameObject);
        }
    }
}
