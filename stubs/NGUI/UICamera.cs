// Stands in for NGUI's UICamera: the touch state (last hit, hovered and selected objects).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>Where the last touch hit (set by whoever stands in for the touch).</summary>
	public static RaycastHit lastHit;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static GameObject genericEventHandler;
	public static GameObject hoveredObject;

	static GameObject mSel;

	/// <summary>The selected object; changing it sends OnSelect(false) to the old one and OnSelect(true) to the new.</summary>
	public static GameObject selectedObject
	{
		get { return mSel; }
		set
		{
			if (mSel == value) return;
			GameObject old = mSel;
			mSel = null;
			if (old != null) Notify(old, "OnSelect", false);
			mSel = value;
			if (mSel != null) Notify(mSel, "OnSelect", true);
		}
	}

	/// <summary>Sends the message to go (and the generic event handler), as NGUI does for every touch event.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (genericEventHandler != null && genericEventHandler != go)
			genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	public static bool IsHighlighted(GameObject go)
	{
		return hoveredObject == go;
	}
}
