// Stands in for NGUI's UIDraggablePanel: a clipped panel whose contents are dragged by moving the panel.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public enum DragEffect { MomentumAndSpring }

	public delegate void OnDragFinished();

	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public Vector3 scale = Vector3.one;
	public OnDragFinished onDragFinished;

	UIPanel mPanel;
	bool mStartKept;
	Vector3 mStartPos;
	Vector4 mStartClip;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

	void Awake() { KeepStart(); }

	void KeepStart()
	{
		if (mStartKept) return;
		mStartKept = true;
		mStartPos = transform.localPosition;
		if (panel != null) mStartClip = panel.clipRange;
	}

	/// <summary>Moves the contents back to where they started (the top of the list).</summary>
	public void ResetPosition()
	{
		KeepStart();
		transform.localPosition = mStartPos;
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x = mStartClip.x;
			cr.y = mStartClip.y;
			panel.clipRange = cr;
		}
		UpdateScrollbars(true);
	}

	/// <summary>Moves the contents by relative (the clip area moves the other way, so it stays on screen).</summary>
	public void MoveRelative(Vector3 relative)
	{
		KeepStart();
		transform.localPosition = transform.localPosition + relative;
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x -= relative.x;
			cr.y -= relative.y;
			panel.clipRange = cr;
		}
		UpdateScrollbars(false);
	}

	public void Press(bool pressed)
	{
		if (!pressed && onDragFinished != null) onDragFinished();
	}

	public void Drag(Vector2 delta)
	{
		MoveRelative(Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale));
	}

	public void UpdateScrollbars(bool recalculateBounds)
	{
	}
}
