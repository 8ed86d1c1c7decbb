// Stands in for NGUI's UISprite: a widget showing one sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	UIAtlas.Sprite mSprite;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { if (mAtlas != value) { mAtlas = value; mSprite = null; mChanged = true; } }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; mSprite = null; mChanged = true; } }
	}

	/// <summary>The atlas entry for spriteName, or null while there is no atlas.</summary>
	public UIAtlas.Sprite sprite
	{
		get
		{
			if (mSprite == null && mAtlas != null) mSprite = mAtlas.GetSprite(mSpriteName);
			return mSprite;
		}
	}

	public override Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>Scales the sprite to its size in the atlas.</summary>
	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite sp = sprite;
		if (sp != null)
		{
			Transform t = cachedTransform;
			Vector3 scale = t.localScale;
			scale.x = Mathf.RoundToInt(sp.outer.width) * (scale.x < 0f ? -1f : 1f);
			scale.y = Mathf.RoundToInt(sp.outer.height) * (scale.y < 0f ? -1f : 1f);
			scale.z = 1f;
			t.localScale = scale;
		}
		Transform tr = cachedTransform;
		Vector3 pos = tr.localPosition;
		tr.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
	}
}
