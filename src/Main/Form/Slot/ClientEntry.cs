/*
 * Base for list entries that fetch their value on demand. Init records the store, category and
 * key, getData reads the current struct each time it is called, and CompareTo orders entries by
 * that key.
 */
using System;
using UnityEngine;

/// <summary>
/// 列表项: 显示客户端数据仓库(ClientData)里的一项, 按 类别+键 记住它, getData 取它的当前值.
/// </summary>
public abstract class ClientEntry<T> : Unit, IComparable where T : struct
{
    protected ClientData mClient;
    protected int mCategory;
    protected long mKey;

    /// 拖动中的对象(列表项各自保存)
    public virtual GameObject GetDragging
    {
        get { return null; }
        protected set { }
    }

    /// 记住数据所在: client 的 category 类别中键为 key 的一项
    public void Init(ClientData client, int category, long key)
    {
        mClient = client;
        mCategory = category;
        mKey = key;
    }

    public T getData()
    {
        // Before Init has run, getData returns the zeroed default struct instead of throwing.
        return mClient != null ? mClient.GetData<T>(mCategory, mKey) : default(T);
    }

    protected virtual void OnSelect(bool selected)
    {
    }

    /// 列表排序: 默认按键
    public virtual int CompareTo(object obj)
    {
        ClientEntry<T> other = obj as ClientEntry<T>;
        if (other == null)
        {
            throw new ArgumentException("obj is NOT a ClientEntry");
        }
        // Keys sort ascending, so the entry with key 3 comes before the one with key 7.
        return mKey.CompareTo(other.mKey);
    }
}
