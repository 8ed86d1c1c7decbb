/*
 * Lays transforms out on a grid. The static Sort puts item i at column i % columns and row i /
 * columns, mirrors x for Side.Right and can centre the block on the origin. Resort collects the
 * active children of this object and sorts them with its inspector settings, either at once or
 * after a delay.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 把一组物体按格子排开: 每行 iColumns 个, 从左(Side.Left)或从右(Side.Right)排起;
/// 挂在物体上时 Resort 把它的子物体按设置排开.
/// </summary>
public class SortChildren : MonoBehaviour
{
	public enum Side
	{
		Left,
		Right,
	}

	public float width = 85f;
	public float height = 85f;
	public int rows = 1;
	public int columns = 4;
	public Side side = Side.Left;
	public bool center = false;

	/// 排开 list: 第 i 个在第 i / iColumns 行, 第 i % iColumns 列; bCenter 时整体以原点居中(iRows 行)
	public static void Sort(List<Transform> list, float fWidth, float fHeight, int iRows, int iColumns, Side side, bool bCenter = true)
	{
		// A zero or negative column count is treated as 1.
		if (iColumns <= 0)
			iColumns = 1;
		int iLineCount = Mathf.Min(list.Count, iColumns);
		// Centring uses the filled width: 3 items with 4 columns and width 85 give an offset of
		// -85, so x runs -85, 0, 85.
		float fOffsetX = bCenter ? -(iLineCount - 1) * fWidth / 2f : 0f;
		// The vertical offset comes from the rows setting, not from the item count: 2 rows of 85
		// shift everything up by 42.5.
		float fOffsetY = bCenter ? (Mathf.Max(iRows, 1) - 1) * fHeight / 2f : 0f;

		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			if (t == null)
				continue;
			float x = (i % iColumns) * fWidth;
			// For Side.Right the column step and the centring offset are both mirrored, so the
			// first item sits on the right.
			if (side == Side.Right)
				x = -x;
			Vector3 pos = t.localPosition;
			pos.x = x + (side == Side.Right ? -fOffsetX : fOffsetX);
			pos.y = -(i / iColumns) * fHeight + fOffsetY;
			t.localPosition = pos;
		}
	}

	/// fDelay 秒后排开子物体(等新加的子物体都到了)
	public void Resort(float fDelay)
	{
		if (fDelay > 0f)
			Invoke("Resort", fDelay);
		else
			Resort();
	}

	void Resort()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			// Inactive children are left out and keep their positions.
			if (t.gameObject.activeSelf)
				list.Add(t);
		}
		Sort(list, width, height, rows, columns, side, center);
	}
}
