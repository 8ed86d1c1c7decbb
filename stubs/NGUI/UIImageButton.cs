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

	void OnHover(bool isOver) { if (enabled) SetSprite(isOver ? hoverSprite : normalSprite); }
	void OnPress(bool pressed) { if (enabled) SetSprite(pressed ? pressedSprite : normalSprite); }

	void SetSprite(string name)
	{
		if (target == null || string.IsNullOrEmpty(name)) return;
		target.spriteName = name;
		target.MakePixelPerfect();
	}
}
