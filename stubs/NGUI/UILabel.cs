// Stands in for NGUI's UILabel: a widget printing text with a UIFont.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] bool mEncoding = true;
	[SerializeField] bool mPassword = false;

	public UIFont font { get { return mFont; } set { if (mFont != value) { mFont = value; mChanged = true; } } }

	public string text
	{
		get { return mText; }
		set
		{
			if (value == null) value = "";
			if (mText != value) { mText = value; mChanged = true; }
		}
	}
	public bool supportEncoding { get { return mEncoding; } set { if (mEncoding != value) { mEncoding = value; mChanged = true; } } }
	public bool password { get { return mPassword; } set { if (mPassword != value) { mPassword = value; mChanged = true; } } }

	/// <summary>The text as printed: stars for a password, colour codes removed when encoding.</summary>
	public string processedText
	{
		get
		{
			if (mPassword) return new string('*', mText.Length);
			return mEncoding ? NGUITools.StripSymbols(mText) : mText;
		}
	}

	/// <summary>Printed size relative to the font size (one em per character, one per line).</summary>
	public override Vector2 relativeSize
	{
		get
		{
			Vector2 v = UIFont.Measure(mPassword ? processedText : mText, mEncoding && !mPassword);
			return new Vector2(Mathf.Max(v.x, 1f), Mathf.Max(v.y, 1f));
		}
	}
}
