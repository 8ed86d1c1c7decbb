/*
 * Static checks and helpers for player names: a sensitive-word check, character-class checks, a
 * display length that counts non-ASCII characters double, and a random name generator that shares
 * one Random instance.
 */
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// 字符串工具: 名字检查(敏感字, 可见字符, 只含中文字母数字), 长度计算(中文算2), 随机中文名.
/// </summary>
public class ToolString
{
	/// 敏感字
	public static string[] strSensitiveCharacter = new string[]
	{
		"系统", "管理员", "GM", "客服", "官方", "admin", "fuck", "法轮",
	};

	static readonly string[] mFamilyNames = new string[]
	{
		"赵", "钱", "孙", "李", "周", "吴", "郑", "王", "冯", "陈", "褚", "卫", "蒋", "沈", "韩", "杨", "诸葛", "欧阳", "司马", "上官",
	};

	static readonly string[] mGivenNames = new string[]
	{
		"云", "风", "龙", "天", "明", "华", "飞", "雪", "晨", "星", "月", "霜", "剑", "峰", "轩", "宇", "辰", "逸", "凡", "羽",
	};

	static System.Random mRand = new System.Random();

	/// 长度: 中文(非 ASCII)算 2, 其它算 1
	public static int CalcStringCount(string str)
	{
		if (string.IsNullOrEmpty(str))
			return 0;
		int count = 0;
		foreach (char c in str)
			count += c > 0x7F ? 2 : 1;
		return count;
	}

	/// 检查名字里没有敏感字; 有时返回 false
	public static bool CheckName(string[] sensitive, ref string name)
	{
		if (name == null)
			return false;
		if (sensitive == null)
			return true;
		// Both sides are lower-cased, so matching ignores case; the name is only read.
		string lower = name.ToLowerInvariant();
		foreach (string s in sensitive)
		{
			if (!string.IsNullOrEmpty(s) && lower.Contains(s.ToLowerInvariant()))
				return false;
		}
		return true;
	}

	/// 只含中文, 字母, 数字
	public static bool IsOnlyChineseLettersAndNums(string str)
	{
		// The range covers the CJK unified ideographs U+4E00 to U+9FA5, so spaces, punctuation and
		// other scripts fail, and so do null and empty strings.
		return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"^[\u4e00-\u9fa5A-Za-z0-9]+$");
	}

	/// 没有空白和控制字符
	public static bool IsVisibleText(string str)
	{
		if (string.IsNullOrEmpty(str))
			return false;
		foreach (char c in str)
		{
			if (char.IsWhiteSpace(c) || char.IsControl(c))
				return false;
		}
		return true;
	}

	/// 随机中文名(姓 + 1~2 字)
	public static string RandChineseName()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(mFamilyNames[mRand.Next(mFamilyNames.Length)]);
		// One or two given characters follow a one- or two-character family name, so results are
		// two to four characters long.
		int n = 1 + mRand.Next(2);
		for (int i = 0; i < n; ++i)
			sb.Append(mGivenNames[mRand.Next(mGivenNames.Length)]);
		return sb.ToString();
	}
}
