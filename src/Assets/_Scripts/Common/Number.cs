/*
 * Draws a string as a row of atlas sprites, one per character, rebuilt from scratch on every
 * SetValue and placed according to the chosen alignment.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 图片数字: 每个字符一个精灵(preffix + 字符), split 为字间距.
/// </summary>
public class Number : MonoBehaviour
{
	public enum ALIGN { LEFT, MIDDLE, RIGHT }

	public UIAtlas atlas;
	public string preffix = "txt_";
	public ALIGN align = ALIGN.LEFT;
	public Vector2 split = Vector2.zero;
	public float charWidth = 20f;

	List<UISprite> mChars = new List<UISprite>();
	string mValue = string.Empty;
	Transform mTrans;

	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null)
				mTrans = transform;
			return mTrans;
		}
	}

	public void SetValue(string value)
	{
		ClearnNum();
		mValue = value ?? string.Empty;
		float step = charWidth + split.x;
		// Width runs from the first character's centre to the last; e.g. "123" with charWidth 20
		// and split.x 4 gives step 24 and width 48, and MIDDLE starts at -24, placing sprites at
		// -24, 0 and 24.
		float width = (mValue.Length - 1) * step;
		float start = align == ALIGN.LEFT ? 0 : align == ALIGN.MIDDLE ? -width / 2 : -width;
		for (int i = 0; i < mValue.Length; ++i)
		{
			UISprite sp = NGUITools.AddWidget<UISprite>(gameObject);
			sp.atlas = atlas;
			sp.spriteName = preffix + mValue[i];
			sp.transform.localPosition = new Vector3(start + i * step, 0, 0);
			mChars.Add(sp);
		}
	}

	public void ClearnNum()
	{
		foreach (UISprite sp in mChars)
		{
			if (sp != null)
				Destroy(sp.gameObject);
		}
		mChars.Clear();
		mValue = string.Empty;
	}
}
