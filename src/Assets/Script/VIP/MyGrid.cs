/*
 * Lays the active children out in one row of cellWidth-wide cells and pages through them by
 * sliding the whole grid left from the position it had in Awake. SetUpdate defers the relayout to
 * the next Update, so children added or toggled earlier in the frame are counted.
 */
using UnityEngine;

/// <summary>
/// 分页的格子: 子物体横排成 cellWidth 宽的格子, 每页 pageSize 个; SetUpdate 让它在下一帧重排, ToRight 翻到下一页
/// </summary>
public class MyGrid : MonoBehaviour
{
	public float cellWidth = 120f;
	public int pageSize = 4;

	bool m_bUpdate = false;
	int m_iPage = 0;
	Vector3 m_vOrigin;

	void Awake()
	{
		m_vOrigin = transform.localPosition;
	}

	void Update()
	{
		if (m_bUpdate)
		{
			m_bUpdate = false;
			Reposition();
		}
	}

	/// 下一帧重排子物体
	public void SetUpdate()
	{
		m_bUpdate = true;
	}

	public int PageCount
	{
		get
		{
			int count = 0;
			for (int i = 0; i < transform.childCount; ++i)
				if (transform.GetChild(i).gameObject.activeSelf)
					++count;
			// Rounds up: 9 active children with pageSize 4 give (9 + 3) / 4 = 3 pages. A pageSize
			// of zero or less counts as one page.
			return pageSize > 0 ? (count + pageSize - 1) / pageSize : 1;
		}
	}

	void Reposition()
	{
		int index = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf)
				continue;
			t.localPosition = new Vector3(index * cellWidth, 0f, t.localPosition.z);
			++index;
		}
		if (m_iPage >= PageCount)
			m_iPage = Mathf.Max(PageCount - 1, 0);
		ShowPage();
	}

	/// 翻到下一页(已是最后一页时不动)
	public void ToRight()
	{
		if (m_iPage + 1 >= PageCount)
			return;
		++m_iPage;
		ShowPage();
	}

	void ShowPage()
	{
		Vector3 pos = m_vOrigin;
		pos.x -= m_iPage * pageSize * cellWidth;
		transform.localPosition = pos;
	}
}
