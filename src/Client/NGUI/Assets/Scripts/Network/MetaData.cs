/*
 * Parses key=value lines from a text resource. The "MetaData" resource is loaded once on first
 * lookup and cached, and the typed getters fall back to the given default.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 安装包的meta-data设置（资源MetaData：每行 键=值）
/// </summary>
public class MetaData
{
    static Dictionary<string, string> values;

    public static Dictionary<string, string> Load(string resource)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        TextAsset text = Resources.Load(resource, typeof(TextAsset)) as TextAsset;
        if (text != null)
        {
            foreach (string line in text.text.Split('\n'))
            {
                int i = line.IndexOf('=');
                // Skips lines with no key before '=' and lines whose very first character is '#'.
                // An indented '#' line is still read.
                if (i > 0 && !line.StartsWith("#"))
                {
                    // Splits at the first '=', so "a=b=c" gives key "a" and value "b=c". Trim
                    // removes a trailing '\r', and a later duplicate key overwrites an earlier
                    // one.
                    dict[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
            }
        }
        return dict;
    }

    public static string getString(string key, string defValue)
    {
        if (values == null)
        {
            values = Load("MetaData");
        }
        string v;
        return values.TryGetValue(key, out v) ? v : defValue;
    }

    public static int getInt(string key, int defValue)
    {
        int v;
        // A missing key passes null to TryParse, which fails, so the default is returned.
        return int.TryParse(getString(key, null), out v) ? v : defValue;
    }

    public static bool getBoolean(string key, bool defValue)
    {
        bool v;
        return bool.TryParse(getString(key, null), out v) ? v : defValue;
    }
}
