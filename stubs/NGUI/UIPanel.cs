// Stands in for NGUI's UIPanel: the widgets' container with its clipping rectangle.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public enum Clipping { None, HardClip, AlphaClip, SoftClip }

	[SerializeField] Clipping mClipping = Clipping.None;
	[SerializeField] Vector4 mClipRange = Vector4.zero;
	[SerializeField] Vector2 mClipSoftness = new Vector2(40f, 40f);
	[SerializeField] float mAlpha = 1f;
	Transform mTrans;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
	public Clipping clipping { get { return mClipping; } set { mClipping = value; } }
	/// <summary>Centre x, y and size x, y of the clipped area.</summary>
	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
	public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	/// <summary>Marks every widget of the panel changed (NGUI rebuilds their draw calls).</summary>
	public void Refresh()
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.MarkAsChanged();
	}

	/// <summary>Whether the point (in the panel's local space) lies in the clipped area.</summary>
	public bool IsVisible(Vector3 localPos)
	{
		if (mClipping == Clipping.None || mClipRange.z <= 0f || mClipRange.w <= 0f) return true;
		return Mathf.Abs(localPos.x - mClipRange.x) <= mClipRange.z * 0.5f &&
		       Mathf.Abs(localPos.y - mClipRange.y) <= mClipRange.w * 0.5f;
	}
}
