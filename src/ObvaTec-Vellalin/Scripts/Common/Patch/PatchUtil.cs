/*
 * Loads manifest files made of "name hash" lines into dictionaries and finds which entries of a
 * new manifest need fetching compared with an old one. getFullMD5 parses a file into a table.
 * getDiffMD5 sorts both tables in ordinal key order and walks them together in one merge pass.
 */
#region

using System.Collections.Generic;
using System.IO;

#endregion

/// <summary>
/// VBytes检查工具集
/// </summary>
public static class PatchUtil
{
    /// <summary>
    /// A missing file yields an empty table. A line with a single token throws
    /// IndexOutOfRangeException, and a repeated name throws ArgumentException from Add.
    /// </summary>
    public static Dictionary<string, string> getFullMD5(string md5File)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        if (File.Exists(md5File))
        {
            string txt = File.ReadAllText(md5File);
            string[] md5Array = txt.Split(new[] {'\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries);
            if ((null != md5Array) && (md5Array.Length > 0))
            {
                foreach (string v in md5Array)
                {
                    string[] pair = v.Split(new[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
                    dict.Add(pair[0], pair[1]);
                }
            }
        }

        return dict;
    }

    /// <summary>
    /// 获取两个md5文件使用的差异
    /// </summary>
    /// <param name="dictNew">新表。</param>
    /// <param name="dictOld">旧表。</param>
    /// <returns></returns>
    public static Dictionary<string, string> getDiffMD5(Dictionary<string, string> dictNew,
        Dictionary<string, string> dictOld)
    {
        Dictionary<string, string> dictDiff = new Dictionary<string, string>();

        // Both tables are sorted with the same ordinal comparison that the loop uses, which the
        // merge step relies on to advance the right side.
        SortedDictionary<string, string>.Enumerator newEnum =
            new SortedDictionary<string, string>(dictNew, System.StringComparer.Ordinal).GetEnumerator();
        SortedDictionary<string, string>.Enumerator oldEtor =
            new SortedDictionary<string, string>(dictOld, System.StringComparer.Ordinal).GetEnumerator();
        bool hasNew = newEnum.MoveNext();
        bool hasOld = oldEtor.MoveNext();
        while (hasNew && hasOld)
        {
            KeyValuePair<string, string> newPair = newEnum.Current;
            KeyValuePair<string, string> oldPair = oldEtor.Current;

            // If r > 0, the old key sorts first: it exists only in the old table and is skipped,
            // so removed files are not reported. If r < 0, the new key is absent from the old
            // table and is added. For example, new {a:1, b:2, d:4} against old {a:1, b:9, c:3}
            // gives {b:2, d:4}.
            int r = string.CompareOrdinal(newPair.Key, oldPair.Key);
            if (0 == r) // equal
            {
                if (newPair.Value != oldPair.Value)
                {
                    dictDiff.Add(newPair.Key, newPair.Value);
                }
                hasNew = newEnum.MoveNext();
                hasOld = oldEtor.MoveNext();
            }
            else if (r > 0) // key少
            {
                hasOld = oldEtor.MoveNext();
            }
            else // key多
            {
                dictDiff.Add(newPair.Key, newPair.Value);
                hasNew = newEnum.MoveNext();
            }
        }

        //新表还有
        while (hasNew)
        {
            // Keys left in the new table after the old one runs out exist only in the new table,
            // so all of them go into the result.
            KeyValuePair<string, string> newPair = newEnum.Current;
            dictDiff.Add(newPair.Key, newPair.Value);
            hasNew = newEnum.MoveNext();
        }

        return dictDiff;
    }
}
