// Stands in for NGUI's TweenColor: tweens the colour of the object's widget.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	/// <summary>
	/// Finds only a widget; NGUI's TweenColor also tints a light or material.
	/// </summary>
	void Find()
	{
		if (mWidget != null) return;
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
		mWidget = widgets.Length > 0 ? widgets[0] : GetComponent<UIWidget>();
	}

	public Color color
	{
		get
		{
			Find();
			return mWidget != null ? mWidget.color : Color.black;
		}
		set
		{
			Find();
			if (mWidget != null) mWidget.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		color = new Color(
			from.r + (to.r - from.r) * factor,
			from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor,
			from.a + (to.a - from.a) * factor);
	}
}
