using UnityEngine;

/// <summary>
/// 第二层窗口: 开在主窗口(MasterWnd)之上, 同一时间一个(InstanceEx), 按 EventBlocker 挡住下层的点击.
/// Create(path) 在 parent(空为 "PanelUI 1 Window")下实例化 DynamicPrefabs/path, 窗口的 Ready(param) 收到参数.
/// </summary>
public class MasterWnd2
{
	/// 当前的第二层窗口
	public static BaseWnd InstanceEx = null;

	public static GameObject Create(string path, GameObject parent, object param, EventBlocker.EventBlockType blockType)
	{
		if (InstanceEx != null)
		{
			Object.Destroy(InstanceEx.gameObject);
			InstanceEx = null;
		}
		if (parent == null)
		{
			parent = BaseWnd.GetLayer(BaseWnd.LAYER_WINDOW);
		}
		return AssetBundleLoader.AddChild(parent, BaseWnd.FullPath(path), param, delegate(GameObject go)
		{
			go.AddComponent<EventBlocker>().m_evb = blockType;
			InstanceEx = go.GetComponent<BaseWnd>();
		});
	}
}
