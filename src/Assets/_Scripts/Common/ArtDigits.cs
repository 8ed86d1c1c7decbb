/*
 * Draws an integer as one sprite per character. Each sprite is named spritePrefix plus the digit
 * or "minus", placed digitWidth apart and positioned by the chosen alignment. Every call first
 * destroys the previous sprites tracked in mDigits.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 美术数字: 每一位一个精灵(spritePrefix + 数字), 可左/中/右对齐.
/// </summary>
public class ArtDigits : MonoBehaviour
{
	public enum EAlign { Left, Middle, Right }
	public enum EEffect { None, Scale, Flash }

	public UIAtlas atlas;
	public string spritePrefix = "num_";
	public float digitWidth = 20f;

	List<UISprite> mDigits = new List<UISprite>();

	public void SetValue(int value, EAlign align = EAlign.Middle)
	{
		SetValueEffect(value, align, EEffect.None);
	}

	public void SetValueEffect(int value, EAlign align, EEffect effect)
	{
		ClearDigits();
		string s = value.ToString();
		// Sets the offset of the first glyph. For "123" with width 20, Left starts at 0, Middle
		// starts at -20 so the middle digit sits at 0, and Right starts at -40 so the last digit
		// sits at 0.
		float start = align == EAlign.Left ? 0 : align == EAlign.Middle ? -(s.Length - 1) * digitWidth / 2 : -(s.Length - 1) * digitWidth;
		for (int i = 0; i < s.Length; ++i)
		{
			UISprite sp = NGUITools.AddWidget<UISprite>(gameObject);
			sp.atlas = atlas;
			// Negative values produce a leading "-" character, which maps to the minus sprite.
			sp.spriteName = spritePrefix + (s[i] == '-' ? "minus" : s[i].ToString());
			sp.transform.localPosition = new Vector3(start + i * digitWidth, 0, 0);
			if (effect == EEffect.Scale)
				TweenScale.Begin(sp.gameObject, 0.2f, Vector3.one);
			mDigits.Add(sp);
		}
	}

	public void ClearDigits()
	{
		foreach (UISprite sp in mDigits)
		{
			if (sp != null)
				Destroy(sp.gameObject);
		}
		mDigits.Clear();
	}
}
