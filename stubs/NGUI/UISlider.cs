// Stands in for NGUI's UISlider: keeps sliderValue (0..1), sizes its foreground and tells its listeners.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	/// <summary>
	/// Only Horizontal is defined here; NGUI's UISlider.Direction also has Vertical.
	/// </summary>
	public enum Direction { Horizontal}
	public delegate void OnValueChange(float val);

	public static UISlider current;

	public Transform foreground;
	public Direction direction = Direction.Horizontal;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public OnValueChange onValueChange;
	public int numberOfSteps = 0;

	[SerializeField] float rawValue = 1f;
	Vector2 mSize = Vector2.zero;
	bool mInitDone;

	public float sliderValue
	{
		get
		{
			float val = rawValue;
			if (numberOfSteps > 1) val = Mathf.Round(val * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return val;
		}
		set { Set(value, false); }
	}

	void Init()
	{
		mInitDone = true;
		if (foreground != null && mSize == Vector2.zero) mSize = foreground.localScale;
	}

	void Start()
	{
		if (!mInitDone) Init();
		Set(rawValue, true);
	}

	void Set(float input, bool force)
	{
		if (!mInitDone) Init();
		float before = sliderValue;
		rawValue = Mathf.Clamp01(input);
		float val = sliderValue;
		if (before == val && !force) return;

		if (foreground != null)
		{
			UIFilledSprite filled = NGUITools.Existing<UIFilledSprite>(foreground.gameObject);
			if (filled != null) filled.fillAmount = val;
			else
			{
				Vector3 scale = foreground.localScale;
				if (direction == Direction.Horizontal) scale.x = mSize.x * val;
				else scale.y = mSize.y * val;
				foreground.localScale = scale;
			}
		}
		if (force) return;

		current = this;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
		if (onValueChange != null) onValueChange(val);
		current = null;
	}
}
