// Stands in for NGUI's TweenAlpha: tweens the alpha of the object's widget (or panel).
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget mWidget;
	UIPanel mPanel;

	public float alpha
	{
		get
		{
			Find();
			if (mWidget != null) return mWidget.alpha;
			if (mPanel != null) return mPanel.alpha;
			return 0f;
		}
		set
		{
			Find();
			if (mWidget != null) mWidget.alpha = value;
			else if (mPanel != null) mPanel.alpha = value;
		}
	}

	void Find()
	{
		if (mWidget != null || mPanel != null) return;
		// Prefers a child widget over a panel on this object; NGUI's TweenAlpha tries the panel
		// first.
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
		if (widgets.Length > 0) { mWidget = widgets[0]; return; }
		mPanel = NGUITools.Existing<UIPanel>(gameObject);
		if (mPanel == null) mWidget = GetComponent<UIWidget>();
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
