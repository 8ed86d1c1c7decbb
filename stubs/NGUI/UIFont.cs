// Stands in for NGUI's UIFont: a bitmap font; the glyphs are not here, so every character is one em wide.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle { None}

	[SerializeField] int mSize = 20;

	public int size { get { return mSize; } set { mSize = value; } }

	/// <summary>
	/// Size of the printed text relative to the font size (as NGUI gives it): the longest line's
	/// character count by the number of lines, colour codes left out when encoding is on.
	/// </summary>
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		return Measure(text, encoding);
	}

	public static Vector2 Measure(string text, bool encoding)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		if (encoding) text = NGUITools.StripSymbols(text);
		string[] lines = text.Split('\n');
		int longest = 0;
		foreach (string line in lines) if (line.Length > longest) longest = line.Length;
		return new Vector2(longest, lines.Length);
	}

	/// <summary>Length of the colour code ([RRGGBB] or [-]) starting at index, or 0.</summary>
	public static int ParseSymbol(string text, int index)
	{
		int length = text.Length;
		if (index + 2 < length && text[index] == '[')
		{
			if (text[index + 1] == '-' && text[index + 2] == ']') return 3;
			if (index + 7 < length && text[index + 7] == ']')
			{
				for (int i = 1; i < 7; ++i)
					if (!System.Uri.IsHexDigit(text[index + i])) return 0;
				return 8;
			}
		}
		return 0;
	}
}
