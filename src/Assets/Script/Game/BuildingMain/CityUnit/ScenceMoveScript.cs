/*
 * Drags the city by shifting this object's own local position. The static m_bDrag tells other code
 * whether the current press has turned into a drag.
 */
using UnityEngine;

/// <summary>
/// 拖动城镇场景. 拖动中(m_bDrag)点到建筑不算点击; MoveChildeToCenter 把场景移到让某物体在屏幕中间.
/// </summary>
public class ScenceMoveScript : MonoBehaviour
{
	public static bool m_bDrag = false;

	//最后移到中间的物体
	public static GameObject m_curGameObject;

	private static ScenceMoveScript m_instance;

	public float m_fDragThreshold = 10;
	private Vector2 m_vPressPos;
	private bool m_bPressed;

	void Awake()
	{
		m_instance = this;
		m_bDrag = false;
	}

	void OnDestroy()
	{
		if (m_instance == this)
		{
			m_instance = null;
			m_bDrag = false;
		}
	}

	void OnPress(bool bPressed)
	{
		m_bPressed = bPressed;
		if (bPressed)
		{
			m_vPressPos = UICamera.lastTouchPosition;
			m_bDrag = false;
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (!m_bPressed)
		{
			return;
		}
		// A drag starts only once the touch has moved more than m_fDragThreshold from the press
		// point; smaller moves still count as clicks.
		if (!m_bDrag && (UICamera.lastTouchPosition - m_vPressPos).magnitude > m_fDragThreshold)
		{
			m_bDrag = true;
		}
		if (m_bDrag)
		{
			transform.localPosition += new Vector3(delta.x, delta.y, 0);
		}
	}

	public static void MoveChildeToCenter(GameObject go, TargetFun onMoved = null)
	{
		m_curGameObject = go;
		if (go != null && m_instance != null)
		{
			// Takes the target's point in this object's local space and shifts by its negative,
			// which puts the target at the parent's origin.
			Vector3 pos = m_instance.transform.InverseTransformPoint(go.transform.position);
			m_instance.transform.localPosition = new Vector3(-pos.x, -pos.y, m_instance.transform.localPosition.z);
		}
		if (onMoved != null)
		{
			onMoved();
		}
	}

	public static void MoveChildeToCenter(string strPath, TargetFun onMoved = null)
	{
		MoveChildeToCenter(GameObject.Find(strPath), onMoved);
	}
}
