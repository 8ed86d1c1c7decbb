using UnityEngine;

/// <summary>
/// 社交类窗口的基类: WndBase.wnd 是当前打开的社交窗口(与 MasterWnd.Wnd 并存).
/// </summary>
public class WndBase : BaseWnd
{
	/// 当前的社交窗口
	public static WndBase wnd = null;

	/// 当前社交窗口是 T 时刷新它
	public static void UpdateDisplay<T>(object obj) where T : WndBase
	{
		T w = wnd as T;
		if (w != null)
			w.UpdateDisplay(obj);
	}

	protected override void OnDestroy()
	{
		if (wnd == this)
			wnd = null;
		base.OnDestroy();
	}
}
