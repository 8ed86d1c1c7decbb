/*
 * Base container for one draggable BaseObj: AddObj and PutObj place or reuse an object under a
 * parent, RemoveObj and DestroyPooled take it out, and the input handlers carry it through the
 * shared goTemp holder while dragging. A drag starts on drag or on long press, depending on
 * MvToggle, by putting the object or a copy into goTemp and pointing dragObj at it; release hands
 * it to ReleaseItem. AddObj records the object in obj only when it ends up directly under this
 * slot.
 */
using UnityEngine;
using System;

/** 基础容器类 NOTE: 与BaseObj成对使用 */
public abstract class BaseSlot : Unit
{
    public const float Width = 0f, Height = 0f;

    public enum MoveToggle { None, OnStartDrag, OnLongpressed }
    public enum DragType { Move, Copy }

    /// <summary>
    /// Defaults for the put tween: 0.1 seconds, and the 1.2 scale-up an object gets while held
    /// outside the slot.
    /// </summary>
    protected const float tweenDuration = .1f, tweenScale = 1.2f;
    /// <summary>
    /// A changed value affects only the next PutObj into this slot, which then resets it to the
    /// default.
    /// </summary>
    public float TweenDuration = tweenDuration;

    public bool bActivate = true;
    protected MoveToggle mvToggle = MoveToggle.OnStartDrag;
    protected Vector3 ObjPosition = Vector3.zero; // 容器中的对象位置
    private BaseObj obj; // 容器中的对象引用
    protected DragType dragT; // 拖动类型
    protected UIDragObject dragObj; // 拖动脚本
    public BaseObj Obj { get { return obj; } }
    public MoveToggle MvToggle { get { return mvToggle; } set { mvToggle = value; } }
    public DragType dragType { get { return dragT; } }
    public abstract string strObj { get; }
    /// <summary>
    /// True once dragObj's target has been moved out from under this slot, for example into goTemp.
    /// </summary>
    private bool isDragging
    {
        get
        {
            return dragObj && dragObj.target &&
                   dragObj.target.parent != this.cachedTransform;
        }
    }


    /// <summary>
    /// Once the object has gone to goTemp the parent check fails, so the same drag cannot start
    /// twice.
    /// </summary>
    public bool checkDraggable()
    {
        return bActivate &&
               dragObj &&
               this.Obj &&
               this.Obj.cachedTransform.parent == this.cachedTransform &&
               MvToggle != MoveToggle.None;
    }

    // 多重继承问题：基类中不实现具体行为，用virtual+override来继承/定制行为

    protected virtual void OnPress(bool pressed)
    {
        // 拖动过程中不响应按下事件!
        if (!pressed)
        {
            // On release mid-drag, drags not started by OnStartDrag hide the drag visual, the held
            // object goes to ReleaseItem with the collider under the pointer, and scrolling parts
            // disabled by OnLongpress are re-enabled.
            if (isDragging)
            {
                if (MvToggle != MoveToggle.OnStartDrag)
                {
                    dragObj.scale = Vector3.zero;
                }

                ReleaseItem(dragObj.target.GetComponent<BaseObj>(), UICamera.lastHit.collider);

                UIDragPanelContents panel = base.gameObject.GetComponent<UIDragPanelContents>();
                if (panel != null)
                    panel.enabled = true;

                UISwitchPanelContants side = base.GetComponent<UISwitchPanelContants>();
                if (side != null)
                    side.enabled = true;
            }
            else if (dragObj)
            {
                dragObj.enabled = true;
            }
        }
        else
        {
            // Pressing during a drag disables dragObj; only a later release that finds no drag in
            // progress re-enables it.
            if (isDragging)
                dragObj.enabled = false;
        }
    }

    void startDragging()
    {
        // goTemp may hold only one object. Move transfers this slot's object there and destroys
        // the original; Copy adds the same value there and leaves the original object in place.
        if (Unit.goTemp != null && Unit.goTemp.GetComponentInChildren<BaseObj>() == null)
        {
            if (dragType == DragType.Move)
            {
                PutObj(this.Obj, Unit.goTemp);
            }
            else
            {
                AddObj(this.Obj.Val, Unit.goTemp);
            }
        }
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (checkDraggable())
        {
            BaseTip.Hide();
            if (MvToggle == MoveToggle.OnStartDrag)
            {
                startDragging();
            }
            else if (MvToggle == MoveToggle.OnLongpressed && dragObj.target)
            {
                dragObj.target.localPosition = ObjPosition;
            }
        }
    }

    protected virtual void OnClick()
    {
        // 切换按下状态
        if (bActivate)
        {
            Toggle(true);
        }
        /// 处理其它事件交给外部...
    }

    protected virtual void OnLongpress()
    {
        if (checkDraggable())
        {
            startDragging();

            // Scroll and switch panels are disabled so the long-press drag does not scroll the
            // list.
            UIDragPanelContents panel = base.GetComponent<UIDragPanelContents>();
            if (panel != null)
                panel.enabled = false;

            UISwitchPanelContants side = base.GetComponent<UISwitchPanelContants>();
            if (side != null)
                side.enabled = false;

            dragObj.scale = Vector3.one;
        }
    }

    /// <summary>
    /// By default the object goes back into this slot; overrides can use the hit collider to drop
    /// it somewhere else.
    /// </summary>
    protected virtual void ReleaseItem(BaseObj obj, Collider col)
    {
        PutObj(obj);
    }

    #region 管理Obj

    public virtual BaseObj AddObj(ValueType data, GameObject parent = null)
    {
        if (parent == null)
        {
            parent = gameObject;
        }

        // An existing BaseObj under the parent is reused and re-initialised; a pooled prefab from
        // strObj is added only when there is none.
        BaseObj bo = parent.GetComponentInChildren<BaseObj>();
        if (!bo)
        {
            GameObject go = ObjectPoolManager.AddChild(parent, AssetBundleLoader.GetPrefab(strObj));
            bo = go.GetComponent<BaseObj>();
        }
        bo.Init(data);
        // 加载新对象时修改拖动目标
        if (dragObj)
        {
            dragObj.target = bo.cachedTransform; //加载GameObject之后直接需要这个方法，不然拖动对象有错位。
        }
        if (bo.cachedTransform.parent == this.cachedTransform)
        {
            bo.cachedTransform.localPosition = ObjPosition;
            obj = bo;
        }
        else
        {
            // Outside this slot, for example in goTemp, the object is placed at the last pointer
            // hit with z set to 0, scaled by 1.2, and the slot's obj reference is cleared.
            bo.cachedTransform.position = UICamera.lastHit.point;
            bo.cachedTransform.localPosition = new Vector3(bo.cachedTransform.localPosition.x, bo.cachedTransform.localPosition.y, 0);

            Vector3 scale = bo.cachedTransform.localScale;
            scale.x *= tweenScale;
            scale.y *= tweenScale;
            bo.cachedTransform.localScale = scale;
            obj = null;
        }
        return bo;
    }
    public virtual BaseObj PutObj(BaseObj ico, GameObject parent = null, UITweener.OnFinished onTweenEnd = null)
    {
        if (parent == null)
        {
            parent = gameObject;
        }
        // When the new object lands in this slot, it starts at ico's scale and world position and
        // tweens to scale one and ObjPosition.
        BaseObj bo = AddObj(ico.Val, parent);
        if (parent == this.gameObject)
        {
            bo.cachedTransform.localScale = ico.cachedTransform.localScale;
            TweenScale ts = TweenScale.Begin(bo.gameObject, TweenDuration, Vector2.one);

            bo.cachedTransform.position = ico.cachedTransform.position;
            TweenPosition tp = TweenPosition.Begin(bo.gameObject, TweenDuration, ObjPosition);
            tp.method = UITweener.Method.EaseOut;

            tp.onFinished = onTweenEnd;
            TweenDuration = tweenDuration;
        }

        // The source object always goes back to the pool, so callers must not use ico afterwards.
        ico.DestroyPooled();
        return bo;
    }
    // 交换两个Obj
    public void MoveObj(BaseObj bo, ValueType move, ValueType keep, UITweener.OnFinished onTweenEnd = null)
    {
        if (bo)
        {
            // 将bo.move移到新容器obe.parent中
            GameObject obj = ObjectPoolManager.AddChild(goTemp, AssetBundleLoader.GetPrefab(strObj));
            BaseObj prev = obj.GetComponent<BaseObj>();
            Vector3 pPrev = bo.cachedTransform.position;
            pPrev.z = prev.cachedTransform.position.z;
            prev.cachedTransform.position = pPrev;
            prev.Init(move);
            this.PutObj(prev, null, onTweenEnd);

            bo.Init(keep);
        }
    }
    // 从容器中移除对象
    public virtual void RemoveObj(GameObject parent = null)
    {
        if (parent == null)
        {
            parent = gameObject;
        }

        // For this slot the recorded obj is removed; for any other parent, its first child
        // BaseObj.
        BaseObj bo = null;
        if (parent == this.gameObject)
        {
            bo = obj;
        }
        else
        {
            bo = parent.GetComponentInChildren<BaseObj>();
        }

        if (bo != null)
        {
            ObjectPoolManager.DestroyPooled(bo.gameObject);
        }
    }

    public void DestroyPooled()
    {
        RemoveObj();
        // A pressed slot is untoggled before it returns to the pool.
        if(GetPressed == this) GetPressed.Toggle(false);
        ObjectPoolManager.DestroyPooled(gameObject);
    }

    /// <summary>
    /// Pooled creation for slots freed by DestroyPooled, while Create below uses
    /// NGUITools.AddChild; a prefab without a BaseSlot gives null.
    /// </summary>
    public static BaseSlot CreatePooled(GameObject parent, GameObject child)
    {
        GameObject go = ObjectPoolManager.AddChild(parent, child);
        BaseSlot bs = null;
        if (go)
        {
            bs = go.GetComponent<BaseSlot>();
        }
        return bs;
    }
    public static BaseSlot CreatePooled(GameObject parent, GameObject child, ValueType data)
    {
        BaseSlot bs = CreatePooled(parent, child);

        if (bs)
        {
            bs.AddObj(data);
        }
        return bs;
    }

    public static BaseSlot Create(GameObject parent, GameObject child)
    {
        GameObject go = NGUITools.AddChild(parent, child);
        BaseSlot bs = null;
        if (go)
        {
            bs = go.GetComponent<BaseSlot>();
        }
        return bs;
    }
    public static BaseSlot Create(GameObject parent, GameObject child, ValueType data)
    {
        BaseSlot bs = Create(parent, child);

        if (bs)
        {
            bs.AddObj(data);
        }
        return bs;
    }

    #endregion
}
