/*
 * Loads window prefabs asynchronously. In the load callback, Setup stores the path, hooks the exit
 * button and calls Init with the parameter. Create records each loaded window as WndBase.wnd, but
 * closes the previous one first only when bReplace is true. CreateFixed leaves wnd unchanged.
 * UpdateDisplayEx refreshes the current window by name.
 */
using UnityEngine;

/// <summary>
/// 社交窗口(好友, 玩家信息...)和副本关卡窗口: Create 打开为当前的 WndBase 窗口(WndBase.wnd, 关掉上一个),
/// CreateFixed 打开在指定的父物体下(不替换当前社交窗口).
/// </summary>
public class SocialWnd : WndBase
{
	public GameObject btnExit;			// 关闭按钮

	protected string mPath = string.Empty;
	protected float mOffsetX = 0;

	/// 打开社交窗口, bReplace 为 true 时关掉当前的社交窗口; offsetX: 水平偏移; param: 窗口的参数
	public static void Create(string path, bool bReplace = true, float offsetX = 0, AssetBundleLoader.DelegateAdded onCreated = null, object param = null)
	{
		if (bReplace)
			Destroy();
		AssetBundleLoader.AddChild(GetLayer(LAYER_WINDOW), FullPath(path), null, delegate(GameObject go)
		{
			go.transform.localPosition = new Vector3(offsetX, 0, 0);
			SocialWnd w = Setup(go, path, param);
			if (w != null)
			{
				w.mOffsetX = offsetX;
				wnd = w;
			}
			if (onCreated != null)
				onCreated(go);
		});
	}

	/// 打开在 parent 下
	public static void CreateFixed(string path, GameObject parent, object param = null, AssetBundleLoader.DelegateAdded onCreated = null)
	{
		AssetBundleLoader.AddChild(parent, FullPath(path), null, delegate(GameObject go)
		{
			Setup(go, path, param);
			if (onCreated != null)
				onCreated(go);
		});
	}

	static SocialWnd Setup(GameObject go, string path, object param)
	{
		SocialWnd w = go.GetComponent<SocialWnd>();
		if (w != null)
		{
			w.mPath = path;
			if (w.btnExit != null)
				GlobalMethod.RegistObjectMessage(w.btnExit, go, "OnButtonExit", UIButtonMessage.Trigger.OnClick, true);
			w.Init(param);
		}
		return w;
	}

	/// 关闭当前社交窗口
	public static new void Destroy()
	{
		if (wnd != null)
		{
			WndBase w = wnd;
			// wnd is cleared before Object.Destroy, which Unity defers to the end of the frame.
			// Code later in the same frame therefore no longer sees the closing window.
			wnd = null;
			Object.Destroy(w.gameObject);
		}
	}

	/// 当前社交窗口是 name 时刷新它
	public static void UpdateDisplayEx(string name, object obj)
	{
		SocialWnd w = wnd as SocialWnd;
		// Matches the exact path, its last path segment, or the class name. Example: mPath
		// "Social/WndSocial" matches the name "WndSocial" through both EndsWith and the type name.
		if (w != null && (w.mPath == name || w.mPath.EndsWith("/" + name) || w.GetType().Name == name))
			w.UpdateDisplay(obj);
	}
}
