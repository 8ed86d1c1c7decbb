/*
 * Component for an object held by a slot. It stores its data boxed as a ValueType, caches its
 * transform, and can return itself to the object pool.
 */
using UnityEngine;
using System;

/** 基础对象类 NOTE: 与BaseSlot成对使用, 容器中的对象 */
public class BaseObj : MonoBehaviour
{
    ValueType mVal; // 对象数据
    Transform mTrans;

    public ValueType Val { get { return mVal; } }

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = transform;
            }
            return mTrans;
        }
    }

    public virtual void Init(ValueType data)
    {
        mVal = data;
    }

    // 回收到对象池
    public void DestroyPooled()
    {
        ObjectPoolManager.DestroyPooled(gameObject);
    }
}
