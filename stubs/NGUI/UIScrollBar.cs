// Stands in for NGUI's UIScrollBar: keeps the scroll value and bar size and tells its listeners.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }
	public delegate void OnScrollBarChange(UIScrollBar sb);

	[SerializeField] UISprite mBG;
	[SerializeField] UISprite mFG;
	[SerializeField] Direction mDir = Direction.Horizontal;
	[SerializeField] bool mInverted = false;
	[SerializeField] float mScroll = 0f;
	[SerializeField] float mSize = 1f;

	public OnScrollBarChange onChange;

	public UISprite background { get { return mBG; } set { mBG = value; } }
	public UISprite foreground { get { return mFG; } set { mFG = value; } }
	public Direction direction { get { return mDir; } set { mDir = value; } }
	public bool inverted { get { return mInverted; } set { mInverted = value; } }

	public float scrollValue
	{
		get { return mScroll; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mScroll != v) { mScroll = v; if (onChange != null) onChange(this); }
		}
	}

	public float barSize
	{
		get { return mSize; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mSize != v) { mSize = v; if (onChange != null) onChange(this); }
		}
	}
}
