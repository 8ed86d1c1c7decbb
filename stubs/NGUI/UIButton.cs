// Stands in for NGUI's UIButton: a button that can be enabled or disabled (its collider follows) and tints its target.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[HideInInspector] public GameObject tweenTarget;	// null: this object (not filled on a placeholder)
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;
	public Color disabledColor = Color.grey;

	bool mEnabled = true;
	bool mColorKept;
	Color mColor = Color.white;

	/// <summary>Whether the button takes touches: a disabled button's collider is off and its target is greyed.</summary>
	public bool isEnabled
	{
		get
		{
			Collider col = NGUITools.Existing<Collider>(gameObject);
			return col != null ? col.enabled : mEnabled;
		}
		set
		{
			mEnabled = value;
			Collider col = NGUITools.Existing<Collider>(gameObject);
			if (col != null) col.enabled = value;
			SetColor(value ? null : (Color?)disabledColor);
		}
	}

	void OnHover(bool isOver) { if (isEnabled) SetColor(isOver ? (Color?)hover : null); }
	void OnPress(bool isPressed) { if (isEnabled) SetColor(isPressed ? (Color?)pressed : null); }

	/// <summary>Tints the target widget, or gives it back its own colour when c is null.</summary>
	void SetColor(Color? c)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		UIWidget[] ws = go.GetComponentsInChildren<UIWidget>();
		if (ws.Length == 0) return;
		UIWidget w = ws[0];
		if (!mColorKept) { mColor = w.color; mColorKept = true; }
		w.color = c.HasValue ? c.Value : mColor;
	}
}
