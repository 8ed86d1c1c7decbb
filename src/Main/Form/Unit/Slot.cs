/*
 * Generic slot owning at most one object K with data V. AddObj reuses an object already under the
 * target parent or loads one from strObj. PutObj moves an object by creating it at the target and
 * pooling the original, tweening the new one in when the target is the slot. OnDrag starts a drag
 * by copying or moving the object into the temp panel. On release, OnPress hands the object and
 * the collider under the pointer to ReleaseItem, which by default puts it back.
 */
using UnityEngine;

/** 泛型容器: 容器中的对象是K(Obj<V>), 对象数据是V. NOTE: 对象由AssetBundleLoader加载, 加载后收到Ready(容器) */
public class Slot<K, V> : MSlot where K : Obj<V> where V : struct
{
    private K obj; // 容器中的对象引用
    public K Obj { get { return obj; } }

    /// 对象预制的路径
    public virtual string strObj { get { return "DynamicPrefabs/UIUnit/" + typeof(K).Name; } }

    private bool isDragging
    {
        get
        {
            // A drag counts as in progress once the drag target no longer sits directly under this
            // slot.
            return dragObj && dragObj.target &&
                   dragObj.target.parent != this.cachedTransform;
        }
    }

    public bool checkDraggable()
    {
        return bActivate &&
               dragObj &&
               this.Obj &&
               this.Obj.cachedTransform.parent == this.cachedTransform &&
               MvToggle != BaseSlot.MoveToggle.None;
    }

    // parent下的对象(不含正在销毁的)
    static K FindObj(GameObject parent)
    {
        // Only the first match is returned. GetComponentsInChildren skips inactive objects by
        // default, which is why DestroyObj deactivates an object before pooling it.
        K[] objs = parent.GetComponentsInChildren<K>();
        return objs.Length > 0 ? objs[0] : null;
    }

    protected virtual void OnPress(bool pressed)
    {
        // 拖动过程中不响应按下事件!
        if (!pressed)
        {
            if (isDragging)
            {
                if (MvToggle != BaseSlot.MoveToggle.OnStartDrag)
                {
                    dragObj.scale = Vector3.zero;
                }

                // The collider last hit by the UI camera is where the pointer was released;
                // ReleaseItem uses it to pick the drop target.
                Collider col = UICamera.lastHit.collider;
                ReleaseItem(dragObj.target.GetComponent<K>(), col);
                goDragging = null;

                UIDragPanelContents panel = gameObject.GetComponent<UIDragPanelContents>();
                if (panel != null)
                    panel.enabled = true;
            }
            else if (dragObj)
            {
                dragObj.enabled = true;
            }
        }
        else
        {
            if (isDragging)
                dragObj.enabled = false;
        }
    }

    void startDragging()
    {
        // Only one dragged object at a time: if the temp panel already holds a K, nothing happens.
        // Move drags relocate the object itself; other drag types leave the original in place and
        // add a copy with the same data.
        if (goTemp != null && FindObj(goTemp) == null)
        {
            if (dragType == BaseSlot.DragType.Move)
            {
                PutObj(this.Obj, goTemp);
            }
            else
            {
                AddObj(this.Obj.Data, goTemp);
            }
        }
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (checkDraggable())
        {
            BaseTip.Hide();
            if (MvToggle == BaseSlot.MoveToggle.OnStartDrag)
            {
                startDragging();
            }
            else if (MvToggle == BaseSlot.MoveToggle.OnLongpressed && dragObj.target)
            {
                // In long-press mode, each drag event snaps the drag target back to the slot's
                // object position.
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
    }

    // 放开拖动的对象: 默认放回本容器
    protected virtual void ReleaseItem(K o, Collider col)
    {
        PutObj(o);
    }

    #region 管理Obj

    /// 在parent(默认为容器自己)中放入数据为data的对象
    public virtual K AddObj(V data, GameObject parent = null)
    {
        if (parent == null)
        {
            parent = gameObject;
        }

        // In the slot itself, the current object is reused while it is active. Under any other
        // parent, an existing K there is reused, so the temp panel never receives a second copy.
        K o = parent == gameObject && obj && obj.gameObject.activeSelf ? obj : FindObj(parent);
        if (!o)
        {
            GameObject go = AssetBundleLoader.AddChild(parent, strObj, this);
            o = go.GetComponent<K>();
        }
        // The slot reference tracks only objects sitting directly under the slot. Adding into the
        // slot with an object parented elsewhere clears the reference; adding into another parent
        // leaves it unchanged.
        if (o.cachedTransform.parent == this.cachedTransform)
        {
            obj = o;
        }
        else if (parent == gameObject)
        {
            obj = null;
        }
        o.Init(data);
        return o;
    }

    /// 把对象ico移到parent(默认为容器自己)中
    public virtual K PutObj(K ico, GameObject parent = null, UITweener.OnFinished onTweenEnd = null)
    {
        if (parent == null)
        {
            parent = gameObject;
        }
        K o = AddObj(ico.Data, parent);
        if (o == ico)
        {
            return o;
        }
        // When the object arrives in the slot, the new one starts at the old one's scale and world
        // position, then tweens to full size and ObjPosition. Moving it elsewhere detaches the
        // slot reference instead.
        if (parent == this.gameObject)
        {
            o.cachedTransform.localScale = ico.cachedTransform.localScale;
            TweenScale.Begin(o.gameObject, TweenDuration, Vector3.one);

            o.cachedTransform.position = ico.cachedTransform.position;
            TweenPosition tp = TweenPosition.Begin(o.gameObject, TweenDuration, ObjPosition);
            tp.method = UITweener.Method.EaseOut;

            tp.onFinished = onTweenEnd;
            // A caller may lengthen TweenDuration for one move; it returns to the default
            // afterwards.
            TweenDuration = tweenDuration;
        }
        else
        {
            obj = null;
        }

        // Unless AddObj returned ico itself, the source object is pooled here, so callers must
        // keep using the returned object.
        DestroyObj(ico);
        return o;
    }

    /// 交换两个Obj: 把bo的move数据移进本容器, bo保留keep数据
    public void MoveObj(K bo, V move, V keep, UITweener.OnFinished onTweenEnd = null)
    {
        if (bo)
        {
            // The temporary copy is built in the temp panel when one exists, otherwise beside the
            // slot. It is placed at bo's position with its own z, then put into this slot, so it
            // tweens from bo to here.
            GameObject go = ObjectPoolManager.AddChild(goTemp ? goTemp : cachedTransform.parent.gameObject, AssetBundleLoader.GetPrefab(strObj));
            K prev = go.GetComponent<K>();
            Vector3 pPrev = bo.cachedTransform.position;
            pPrev.z = prev.cachedTransform.position.z;
            prev.cachedTransform.position = pPrev;
            prev.Init(move);
            this.PutObj(prev, null, onTweenEnd);

            bo.Init(keep);
        }
    }

    /// 从容器中移除对象
    public virtual void RemoveObj(GameObject parent = null)
    {
        if (parent == null)
        {
            parent = gameObject;
        }

        K o = null;
        // Removing from the slot clears the reference; removing from another parent pools the
        // first K found there.
        if (parent == this.gameObject)
        {
            o = obj;
            obj = null;
        }
        else
        {
            o = FindObj(parent);
        }

        if (o != null)
        {
            DestroyObj(o);
        }
    }

    static void DestroyObj(K o)
    {
        // Deactivating first keeps FindObj from returning an object that is on its way to the
        // pool.
        o.gameObject.SetActive(false);
        ObjectPoolManager.DestroyPooled(o.gameObject);
    }

    public static S CreatePooled<S>(GameObject parent, GameObject child) where S : MSlot
    {
        GameObject go = ObjectPoolManager.AddChild(parent, child);
        return go ? go.GetComponent<S>() : null;
    }

    /// 在parent下加载path的容器, 加载后调用onCreated
    public static S Create<S>(GameObject parent, string path, DelegateCreated onCreated = null) where S : MSlot
    {
        // slot is assigned inside the load callback. If loading finishes after this method
        // returns, the returned value is null, so callers should take the slot from onCreated.
        S slot = null;
        AssetBundleLoader.AddChild(parent, path, null, delegate(GameObject go)
        {
            slot = go.GetComponent<S>();
            if (onCreated != null)
            {
                onCreated(slot);
            }
        });
        return slot;
    }

    /// 在parent下加载path的容器并放入数据为data的对象, 之后调用onCreated
    public static S Create<S>(GameObject parent, V data, string path, DelegateCreated onCreated = null) where S : Slot<K, V>
    {
        return Create<S>(parent, path, delegate(MSlot s)
        {
            (s as S).AddObj(data);
            if (onCreated != null)
            {
                onCreated(s);
            }
        });
    }

    #endregion
}
