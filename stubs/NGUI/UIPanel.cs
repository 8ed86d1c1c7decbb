// Stands in for NGUI's UIPanel: the widgets' container with its clipping rectangle.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] Vector4 mClipRange = Vector4.zero;
	[SerializeField] float mAlpha = 1f;
	Transform mTrans;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
	/// <summary>Centre x, y and size x, y of the clipped area.</summary>
	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	/// <summary>Marks every widget of the panel changed (NGUI rebuilds their draw calls).</summary>
	public void Refresh()
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.MarkAsChanged();
	}
}
