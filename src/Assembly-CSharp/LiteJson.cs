/*
 * Collects values by string key and serializes them as one JSON object with System.Text.Json.
 * Reading a missing key gives null, and setting a key again replaces its value.
 */
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// 简单的JSON对象：按键赋值，ToString得到JSON串（SDK支付参数用）
/// </summary>
public class LiteJson
{
    private readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public object this[string key]
    {
        get { object v; return values.TryGetValue(key, out v) ? v : null; }
        set { values[key] = value; }
    }

    public override string ToString()
    {
        return JsonSerializer.Serialize(values);
    }
}
