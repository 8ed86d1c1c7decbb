// Stands in for NGUI's UISlicedSprite: a sprite whose border (outer minus inner rect) stays unscaled.
using UnityEngine;

public class UISlicedSprite : UISprite
{
	/// <summary>Left, bottom, right and top border widths of the sprite.</summary>
	public override Vector4 border
	{
		get
		{
			UIAtlas.Sprite sp = sprite;
			if (sp == null) return Vector4.zero;
			Rect o = sp.outer, i = sp.inner;
			return new Vector4(i.xMin - o.xMin, i.yMin - o.yMin, o.xMax - i.xMax, o.yMax - i.yMax);
		}
	}

	/// <summary>A sliced sprite keeps its size: only the position is rounded.</summary>
	public override void MakePixelPerfect()
	{
		Transform t = cachedTransform;
		Vector3 pos = t.localPosition;
		t.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
	}
}
