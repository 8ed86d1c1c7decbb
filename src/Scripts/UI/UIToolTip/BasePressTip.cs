/*
 * Keeps at most one press tip through a static reference. Show destroys the current tip, then
 * loads the new prefab, using the toast layer when no parent is given.
 */
using UnityEngine;

/// <summary>
/// 按住时显示的提示: Show 打开一个(先关掉上一个), 松开时 Hide.
/// </summary>
public class BasePressTip : BaseTip
{
	static BasePressTip mInstance;

	public static void Show(string path, GameObject parent, AssetBundleLoader.DelegateAdded onCreated)
	{
		Hide();
		if (parent == null)
			parent = GetLayer(LAYER_TOAST);
		AssetBundleLoader.AddChild(parent, path, null, delegate(GameObject go)
		{
			// This is set only once loading finishes, so a Hide called before then finds nothing
			// to destroy.
			mInstance = go.GetComponent<BasePressTip>();
			if (onCreated != null)
				onCreated(go);
		});
	}

	public static new void Hide()
	{
		if (mInstance != null)
		{
			Object.Destroy(mInstance.gameObject);
			mInstance = null;
		}
	}
}
