/*
 * A Dictionary with a stop-early traversal and a value check that also accepts keys.
 */
using System.Collections.Generic;

/// <summary>
/// 游戏数据用的字典
/// </summary>
public class XMap<TKey, TValue> : Dictionary<TKey, TValue>
{
    public XMap() { }

    /// 复制一份
    public XMap(IDictionary<TKey, TValue> dict) : base(dict) { }

    /// 逐项遍历，回调返回 false 时停止
    public delegate bool TravalsalHandler(TKey key, TValue value);

    public void Travalsal(TravalsalHandler handler)
    {
        // Walks a copy of the entries, so the handler may add or remove items without breaking
        // enumeration.
        foreach (KeyValuePair<TKey, TValue> kv in new List<KeyValuePair<TKey, TValue>>(this))
        {
            if (!handler(kv.Key, kv.Value)) break;
        }
    }

    /// 有无等于 value 的值；value 为键类型时，也查有无这个键的项(表以值的ID为键时即查ID)
    public bool ContainsValue(object value)
    {
        if (value is TValue && base.ContainsValue((TValue)value)) return true;
        // Falls back to a key lookup when the argument has the key type.
        return value is TKey && ContainsKey((TKey)value);
    }
}
