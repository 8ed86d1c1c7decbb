// Stands in for NGUI's UIDragObject: dragging this object moves its target by the drag times scale.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public Transform target;
	public Vector3 scale = Vector3.one;

	bool mPressed;

	void OnPress(bool pressed)
	{
		if (enabled && gameObject.activeInHierarchy && target != null) mPressed = pressed;
	}

	void OnDrag(Vector2 delta)
	{
		// No momentum here, unlike NGUI.
		if (enabled && gameObject.activeInHierarchy && target != null)
			target.localPosition = target.localPosition + Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale);
	}
}
