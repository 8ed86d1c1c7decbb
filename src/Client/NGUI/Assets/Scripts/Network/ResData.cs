/*
 * Looks up strings from the "ResData" resource. It is parsed by MetaData.Load on first use and
 * cached separately from MetaData's values.
 */
using System.Collections.Generic;

/// <summary>
/// 安装包的字符串资源设置（资源ResData：每行 键=值）
/// </summary>
public class ResData
{
    static Dictionary<string, string> values;

    public static string getString(string key, string defValue)
    {
        if (values == null)
        {
            values = MetaData.Load("ResData");
        }
        string v;
        return values.TryGetValue(key, out v) ? v : defValue;
    }
}
