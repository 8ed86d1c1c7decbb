// Stands in for NGUI's NGUIMath: colour from hex and the bounds of the widgets under a transform.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>Colour from 0xRRGGBBAA.</summary>
	public static Color HexToColor(uint val)
	{
		return new Color(((val >> 24) & 0xFF) / 255f, ((val >> 16) & 0xFF) / 255f, ((val >> 8) & 0xFF) / 255f, (val & 0xFF) / 255f);
	}

	/// <summary>Bounds, in root's local space, of the active widgets under root (zero size if none).</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		bool first = true;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in widgets)
		{
			Vector2 size = w.relativeSize;
			Vector2 offset = w.pivotOffset;
			float x0 = offset.x * size.x, y0 = offset.y * size.y;
			Vector3[] corners = { new Vector3(x0, y0, 0f), new Vector3(x0 + size.x, y0 - size.y, 0f) };
			foreach (Vector3 c in corners)
			{
				Vector3 p = ToAncestor(w.cachedTransform, root, c);
				if (first) { b = new Bounds(p, Vector3.zero); first = false; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}

	/// <summary>A point in t's local space carried up into root's local space.</summary>
	static Vector3 ToAncestor(Transform t, Transform root, Vector3 p)
	{
		for (; t != null && t != root; t = t.parent)
			p = t.localRotation * Vector3.Scale(p, t.localScale) + t.localPosition;
		return p;
	}
}
