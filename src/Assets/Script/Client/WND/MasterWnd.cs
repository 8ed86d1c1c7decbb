/*
 * Keeps at most one main window alive through the static Wnd. Create reuses the open window when
 * its path matches and only refreshes it. Otherwise CreateNew destroys the current window and
 * loads the new prefab under the window layer. The load callback records the new window as Wnd,
 * wires its exit button and calls Init. Each close path clears Wnd.
 */
using UnityEngine;

/// <summary>
/// 主窗口: 同一时间只开一个(MasterWnd.Wnd). Create(path) 在 "PanelUI 1 Window" 下实例化 DynamicPrefabs/path,
/// 调用 Init(param)(开始 InitDisplay), 再调用回调. 退出按钮(btnExit)关闭窗口.
/// </summary>
public class MasterWnd : BaseWnd
{
	/// 当前的主窗口
	public static MasterWnd Wnd = null;
	/// 上一个打开的窗口名
	public static string lastWindow = string.Empty;

	public GameObject btnExit;			// 关闭按钮
	public UIPanel pnClip;				// 列表的裁剪面板

	protected string mPath = string.Empty;

	/// 打开窗口, 返回窗口物体; 已打开同一个窗口时只刷新
	public static GameObject Create(string path, object param = null, AssetBundleLoader.DelegateAdded onCreated = null)
	{
		// Compares the path as given, not FullPath(path), so the same prefab requested with and
		// without the root prefix counts as two different windows.
		if (Wnd != null && Wnd.mPath == path)
		{
			Wnd.UpdateDisplay(param);
			if (onCreated != null)
				onCreated(Wnd.gameObject);
			return Wnd.gameObject;
		}
		return CreateNew(path, param, onCreated);
	}

	/// 关掉当前窗口, 打开新窗口
	public static GameObject CreateNew(string path, object param = null, AssetBundleLoader.DelegateAdded onCreated = null)
	{
		// The old window is closed before loading starts, so Wnd stays null until the new prefab's
		// callback runs.
		CloseCurWnd();
		return AssetBundleLoader.AddChild(GetLayer(LAYER_WINDOW), FullPath(path), param, delegate(GameObject go)
		{
			MasterWnd wnd = go.GetComponent<MasterWnd>();
			if (wnd != null)
			{
				Wnd = wnd;
				wnd.mPath = path;
				if (wnd.btnExit != null)
					GlobalMethod.RegistObjectMessage(wnd.btnExit, go, "OnButtonExit", UIButtonMessage.Trigger.OnClick, true);
				Unit.CreateSubPanel(go);	// 窗口的临时面板: 拖动中的对象、对话框(上一个窗口的随它关掉)
				wnd.Init(param);
			}
			if (onCreated != null)
				onCreated(go);
		});
	}

	/// 关闭当前窗口
	public static void CloseCurWnd()
	{
		if (Wnd != null)
		{
			MasterWnd wnd = Wnd;
			// Cleared before Destroy, so OnDestroy, which runs later, finds Wnd already changed.
			Wnd = null;
			Destroy(wnd.gameObject);
		}
	}

	/// 功能(功能开启表 G_FunctionOpen 的开启类型, 与 MainUI 同一张表)开启的领主等级未到时提示并关闭窗口
	protected void CheckFunc(int iOpenType, string name)
	{
		int iOpenGrade = MainUI.OpenGrade(iOpenType);
		// Example: if open type 1 (smithy) needs grade 10 and the master is grade 8, the toast
		// shows and the window closes.
		if (iOpenGrade > TownMain.GetMasterInfo().iGrade)
		{
			Toast.Show(UILabelEx.Format("{0}需要领主{1}级开启", UILabelEx.Get(name), iOpenGrade));
			OnButtonExit(null);
		}
	}

	protected void CheckSmithyFunc() { CheckFunc(1, "铁匠铺"); }
	protected void CheckMasterFunc() { CheckFunc(3, "领主塔"); }
	protected void CheckDailyFunc() { CheckFunc(4, "签到"); }

	public static T GetInstance<T>() where T : MasterWnd
	{
		return Wnd as T;
	}

	/// 当前窗口是 T 时刷新它
	public static void UpdateDisplay<T>(object obj) where T : MasterWnd
	{
		T wnd = Wnd as T;
		if (wnd != null)
			wnd.UpdateDisplay(obj);
	}

	public override void OnButtonExit(GameObject go = null)
	{
		if (Wnd == this)
		{
			Wnd = null;
			lastWindow = string.Empty;	// 用退出按钮关掉的窗口战斗回城后不再打开
		}
		base.OnButtonExit(go);
	}

	protected override void OnDestroy()
	{
		if (Wnd == this)
			Wnd = null;
		base.OnDestroy();
	}
}
