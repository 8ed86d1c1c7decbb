/*
 * Generic helpers for UI objects that carry a value-type payload. CData wraps a struct in a class.
 * Obj<T> stores a T, caches its transform, and on Ready places itself in an MSlot: at the slot's
 * object position when it is already the slot's child, or otherwise at the last UI hit point,
 * scaled up as a dragged item.
 */
using UnityEngine;

public class CData<T> where T: struct
{
    public T Data;

    public CData(T data)
    {
        Data = data;
    }
}

public class Obj<T> : Unit where T : struct
{
    protected const float tweenDuration = 0.1f;
    protected const float tweenScale = 1.2f;

    protected T mData;
    Transform mTrans;

    public T Data
    {
        get { return mData; }
    }

    public Transform cachedTransform
    {
        get
        {
            // Filled on first access and reused on every later read.
            if (mTrans == null)
            {
                mTrans = transform;
            }
            return mTrans;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void Ready(object param)
    {
        // param must be an MSlot; any other type leaves slot null and the next line throws.
        MSlot slot = param as MSlot;
        if (slot.dragObj)
        {
            slot.dragObj.target = cachedTransform;
        }
        // When already a child of the slot, the object snaps to the slot's object position.
        if (cachedTransform.parent == slot.cachedTransform)
        {
            cachedTransform.localPosition = slot.ObjPosition;
        }
        else
        {
            // Otherwise the object is being dragged: it moves to the last UI raycast hit, its
            // local z is set to 0, and x and y grow by tweenScale, so scale 1 becomes 1.2.
            Vector3 pos = UICamera.lastHit.point;
            slot.setDragging(gameObject);
            cachedTransform.position = pos;
            cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x, cachedTransform.localPosition.y, 0f);
            Vector3 scale = cachedTransform.localScale;
            scale.x *= tweenScale;
            scale.y *= tweenScale;
            cachedTransform.localScale = scale;
        }
    }

    public virtual void Init(T data)
    {
        mData = data;
    }

    public override string ToString()
    {
        return string.Format("[Obj: Data={0}]", Data);
    }
}
