// Stands in for NGUI's UITable: lays its children out in columns by the bounds of their widgets.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();
	/// <summary>
	/// Only Down is defined here; NGUI's UITable.Direction also has Up.
	/// </summary>
	public enum Direction { Down}

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Vector2 padding = Vector2.zero;
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;
	public OnReposition onReposition;

	bool mStarted = false;

	/// <summary>The children to lay out, active ones only when hideInactive, in name order when sorted.</summary>
	public List<Transform> children
	{
		get
		{
			List<Transform> list = new List<Transform>();
			Transform myTrans = transform;
			for (int i = 0; i < myTrans.childCount; ++i)
			{
				Transform t = myTrans.GetChild(i);
				if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
			}
			if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			return list;
		}
	}

	protected void Start()
	{
		mStarted = true;
		Reposition();
	}

	protected void LateUpdate()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		if (!mStarted) { repositionNow = true; return; }
		List<Transform> list = children;
		if (list.Count > 0) Lay(list);
		if (onReposition != null) onReposition();
	}

	void Lay(List<Transform> list)
	{
		int cols = columns > 0 ? list.Count / columns + 1 : 1;
		int rows = columns > 0 ? columns : list.Count;
		Bounds[,] bounds = new Bounds[cols, rows];
		Bounds[] boundsRows = new Bounds[rows];
		Bounds[] boundsCols = new Bounds[cols];
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
			Vector3 scale = t.localScale;
			b.SetMinMax(Vector3.Scale(b.min, scale), Vector3.Scale(b.max, scale));
			bounds[y, x] = b;
			boundsRows[x].Encapsulate(b);
			boundsCols[y].Encapsulate(b);
			if (++x >= columns && columns > 0) { x = 0; ++y; }
		}

		x = 0; y = 0;
		float xOffset = 0f, yOffset = 0f;
		foreach (Transform t in list)
		{
			Bounds b = bounds[y, x], br = boundsRows[x], bc = boundsCols[y];
			Vector3 pos = t.localPosition;
			pos.x = xOffset + b.extents.x - b.center.x + b.min.x - br.min.x + padding.x;
			float sign = (direction == Direction.Down) ? -1f : 1f;
			pos.y = sign * (yOffset + b.extents.y) - b.center.y + (b.max.y - b.min.y - bc.max.y + bc.min.y) * 0.5f - padding.y;
			xOffset += br.max.x - br.min.x + padding.x * 2f;
			t.localPosition = pos;
			if (++x >= columns && columns > 0) { x = 0; ++y; xOffset = 0f; yOffset += bc.size.y + padding.y * 2f; }
		}
	}
}
