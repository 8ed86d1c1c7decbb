// Stands in for NGUI's UIImageButton: swaps its target sprite between the normal, hover and pressed sprites.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	void Awake()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
	}

	public bool isEnabled
	{
		get { Collider col = NGUITools.Existing<Collider>(gameObject); return col == null || col.enabled; }
		set
		{
			Collider col = NGUITools.Existing<Collider>(gameObject);
			if (col != null) col.enabled = value;
			SetSprite(value ? normalSprite : disabledSprite);
		}
	}

	void OnHover(bool isOver) { if (enabled) SetSprite(isOver ? hoverSprite : normalSprite); }
	void OnPress(bool pressed) { if (enabled) SetSprite(pressed ? pressedSprite : normalSprite); }

	void SetSprite(string name)
	{
		if (target == null || string.IsNullOrEmpty(name)) return;
		target.spriteName = name;
		target.MakePixelPerfect();
	}
}
