/*
 * Keeps one translation dictionary shared by all callers. Localize replaces its contents, and Get
 * and Format fall back to the key when no translation is loaded.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 界面文字的本地化: Localize(language) 读入资源 Localize/language(每行 "原文\t译文", 第一行为表头),
/// Get(key) 返回译文(没有时返回原文), Format 先翻译格式串再格式化.
/// </summary>
public class UILabelEx
{
	static Dictionary<string, string> mDict = new Dictionary<string, string>();

	/// 读入语言表, 返回读到的条数
	public static int Localize(string language)
	{
		// Cleared first, so a missing language file leaves every lookup returning its key.
		mDict.Clear();
		TextAsset ta = Resources.Load("Localize/" + language, typeof(TextAsset)) as TextAsset;
		if (ta == null)
		{
			Debug.LogWarning("UILabelEx: no Localize/" + language);
			return 0;
		}
		string[] lines = ta.text.Replace("\r", "").Split('\n');
		for (int i = 1; i < lines.Length; ++i)
		{
			int tab = lines[i].IndexOf('\t');
			// Skips lines without a tab or with an empty key; a repeated key keeps its last
			// translation.
			if (tab <= 0)
				continue;
			string key = Unescape(lines[i].Substring(0, tab));
			mDict[key] = Unescape(lines[i].Substring(tab + 1));
		}
		return mDict.Count;
	}

	static string Unescape(string s)
	{
		return s.Replace("\\t", "\t");
	}

	public static string Get(string key)
	{
		if (string.IsNullOrEmpty(key))
			return key ?? string.Empty;
		string value;
		return mDict.TryGetValue(key, out value) ? value : key;
	}

	public static string Format(string format, params object[] args)
	{
		string f = Get(format);
		try
		{
			return string.Format(f, args);
		}
		catch (System.FormatException)
		{
			return f;
		}
	}
}
