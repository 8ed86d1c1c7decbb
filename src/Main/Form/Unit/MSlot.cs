/*
 * Non-generic base holding the slot state that does not depend on the object type. This covers
 * activation, object position, the drag component and mode, the object being dragged, a lazily
 * found background sprite, and the callback type used once a slot has loaded.
 */
using UnityEngine;

/** 容器类(泛型容器Slot<K,V>的基类) NOTE: 与Obj<T>成对使用, 对象加载后收到Ready(容器)把自己放进容器 */
public abstract class MSlot : Unit
{
    public delegate void DelegateCreated(MSlot slot);

    protected const float tweenDuration = .1f;
    /// <summary>
    /// Duration of the next move tween; PutObj resets it to 0.1 seconds after each use.
    /// </summary>
    public float TweenDuration = tweenDuration;

    public bool bActivate = true;
    public Vector3 ObjPosition = Vector3.zero; // 容器中的对象位置
    public UIDragObject dragObj; // 拖动脚本
    protected BaseSlot.MoveToggle mvToggle = BaseSlot.MoveToggle.OnStartDrag;
    protected BaseSlot.DragType dragT; // 拖动类型
    protected GameObject goDragging; // 拖动中的对象(在临时面板中)
    UISprite mBack;

    public BaseSlot.MoveToggle MvToggle { get { return mvToggle; } set { mvToggle = value; } }
    public BaseSlot.DragType dragType { get { return dragT; } }

    /// 容器的底图
    public UISprite Back
    {
        get
        {
            if (mBack == null)
            {
                // Looked up from the Bg child and cached. If Bg is missing the result is null, and
                // the lookup runs again on the next access.
                Transform bg = cachedTransform.Find("Bg");
                mBack = bg != null ? bg.GetComponent<UISprite>() : null;
            }
            return mBack;
        }
    }

    /// 对象加载到容器外(临时面板)时, 记下正在拖动的对象
    public void setDragging(GameObject go)
    {
        goDragging = go;
    }
}
