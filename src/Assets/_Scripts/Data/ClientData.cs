/*
 * Stores server data by integer category in one map; each category holds either a single object or
 * a table of boxed structs keyed by long. The two indexers read and write these, creating a table
 * on the first item write and removing entries set to null. The GetData and hasData methods layer
 * typed lookups on top. Static helpers read and change bit flags in an int status word.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 客户端数据仓库：按类别存放服务器发来的数据。
/// 一个类别存一个值(结构体或对象)，或一张 键->结构体 的表(XMap&lt;long, ValueType&gt;)。
/// </summary>
public class ClientData
{
    protected XMap<int, object> mData = new XMap<int, object>();

    /// 整个类别：表或单个值，置 null 即删除
    public object this[int type]
    {
        get
        {
            object o;
            return mData.TryGetValue(type, out o) ? o : null;
        }
        set
        {
            // Null means delete, so a category is never stored with a null value.
            if (value == null) mData.Remove(type);
            else mData[type] = value;
        }
    }

    /// 类别表中的一项，置 null 即删除
    public ValueType this[int type, long key]
    {
        get
        {
            XMap<long, ValueType> dict = GetDict(type);
            ValueType v;
            return (dict != null && dict.TryGetValue(key, out v)) ? v : null;
        }
        set
        {
            XMap<long, ValueType> dict = GetDict(type);
            if (value == null)
            {
                if (dict != null) dict.Remove(key);
                return;
            }
            // Any category not holding a table, including one holding a single value, is replaced
            // by a new table here.
            if (dict == null)
            {
                dict = new XMap<long, ValueType>();
                mData[type] = dict;
            }
            dict[key] = value;
        }
    }

    public XMap<long, ValueType> GetDict(int type)
    {
        return this[type] as XMap<long, ValueType>;
    }

    /// 第一个存着 T 的类别
    public T GetData<T>()
    {
        // Returns the first match in the map's enumeration order when several categories hold a T.
        foreach (object o in mData.Values)
        {
            if (o is T) return (T)o;
        }
        return default(T);
    }

    /// 存单个值的类别
    public T GetData<T>(long type)
    {
        object o = this[(int)type];
        return o is T ? (T)o : default(T);
    }

    public T GetData<T>(int type, long key)
    {
        T data;
        tryGetData<T>(type, key, out data);
        return data;
    }

    public bool tryGetData<T>(int type, long key, out T data)
    {
        ValueType v = this[type, key];
        if (v is T)
        {
            data = (T)(object)v;
            return true;
        }
        data = default(T);
        return false;
    }

    public bool hasData(int type)
    {
        return mData.ContainsKey(type);
    }

    public bool hasData(int type, long key)
    {
        XMap<long, ValueType> dict = GetDict(type);
        return dict != null && dict.ContainsKey(key);
    }

    public virtual void Clean()
    {
        mData.Clear();
    }

    #region 状态位
    public static bool GetStatus(int bit, int status)
    {
        // E.g. ONLINE is bit 1 with mask 2, so a status of 3 reads as online and a status of 4
        // does not.
        return (status & (1 << bit)) != 0;
    }

    public static bool GetStatus(ClientStat stat, int status)
    {
        return GetStatus((int)stat, status);
    }

    public static void SetStatus(ClientStat stat, ref int status)
    {
        status |= 1 << (int)stat;
    }

    public static void UnsetStatus(ClientStat stat, ref int status)
    {
        // Clears only that bit; the other flags stay as they were.
        status &= ~(1 << (int)stat);
    }
    #endregion
}
