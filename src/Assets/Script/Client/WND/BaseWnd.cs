using UnityEngine;
using System.Collections;

/// <summary>
/// 所有窗口的基类: 接收网络消息(GameMsgHandler), 打开/关闭, 初始化(Init -> InitDisplay), 刷新显示(UpdateDisplay).
/// 窗口放在界面层下: "PanelUI 1 Window"(主窗口), "PanelUI 2 MessageBox"(弹出框), "PanelUI 3 Toast"(提示).
/// </summary>
public class BaseWnd : GameMsgHandler
{
	public const string LAYER_WINDOW = "PanelUI 1 Window";
	public const string LAYER_MESSAGEBOX = "PanelUI 2 MessageBox";
	public const string LAYER_TOAST = "PanelUI 3 Toast";
	public const string PREFAB_ROOT = "DynamicPrefabs/";

	protected object mParam;
	protected bool mInited = false;

	/// 界面层(不存在时建一个)
	public static GameObject GetLayer(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			go = new GameObject(name);
		}
		return go;
	}

	/// 窗口预制的完整路径
	public static string FullPath(string path)
	{
		return path.StartsWith(PREFAB_ROOT) ? path : PREFAB_ROOT + path;
	}

	/// 创建后由框架调用(窗口的 Start 也可能调用): 记下参数, 窗口的 Start 之后开始 InitDisplay; 只做一次
	protected virtual void Init(object param = null)
	{
		if (mInited)
			return;
		mInited = true;
		mParam = param;
		StartCoroutine(InitAfterStart());
	}

	/// 窗口的 Start(注册按钮、先隐藏的部件)在 InitDisplay 之前: 等一帧再初始化显示
	IEnumerator InitAfterStart()
	{
		yield return null;
		yield return InitDisplay();
	}

	/// 初始化显示, 子类重写
	protected virtual IEnumerator InitDisplay()
	{
		yield break;
	}

	/// 用数据刷新显示, 子类重写
	public virtual void UpdateDisplay(object obj = null)
	{
	}

	/// 显示物品提示, 子类重写
	public virtual void ShowItemTip(object obj)
	{
	}

	/// 退出按钮
	public virtual void OnButtonExit(GameObject go = null)
	{
		OnClose();
	}

	public void OnOpen()
	{
		if (!gameObject.activeSelf)
			gameObject.SetActive(true);
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}

	protected virtual void OnDestroy()
	{
		UnregisterNetEventSelf();
	}

	/// 给窗口加一个挡住下层点击的碰撞体, 点它时向窗口发送 func(为空不发)
	public static BoxCollider InitCollider(GameObject go, string func, bool bFullScreen = true)
	{
		BoxCollider bc = go.GetComponent<BoxCollider>();
		if (bc == null)
			bc = go.AddComponent<BoxCollider>();
		if (bFullScreen)
			bc.size = new Vector3(9999, 9999, 0);
		if (!string.IsNullOrEmpty(func))
			GlobalMethod.RegistObjectMessage(go, go, func, UIButtonMessage.Trigger.OnClick, false);
		return bc;
	}
}
