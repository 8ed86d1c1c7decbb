/*
 * Shows a single blocking overlay while a network reply is awaited. Show records the awaited
 * message IDs and creates the overlay once on the toast layer; later calls only update the IDs and
 * text. Hide(mainID, subID) closes it when the matching reply arrives, and a WaitMainID of 0 lets
 * any reply close it.
 */
using UnityEngine;

/// <summary>
/// 等待网络回复时的遮罩(转圈): Show 显示(记下等待的消息号), Hide 关闭.
/// </summary>
public class NetWaiting : MonoBehaviour
{
	public const string PATH = "DynamicPrefabs/UIDialog/NetWaiting";

	public UILabel lbText;

	static NetWaiting mInstance;

	public static uint WaitMainID { get; private set; }
	public static uint WaitSubID { get; private set; }

	public static void Show(uint mainID, uint subID, string text)
	{
		WaitMainID = mainID;
		WaitSubID = subID;
		if (mInstance == null)
		{
			GameObject go = AssetBundleLoader.AddChild(BaseWnd.GetLayer(BaseWnd.LAYER_TOAST), PATH);
			mInstance = go.GetComponent<NetWaiting>();
			if (mInstance == null)
				mInstance = go.AddComponent<NetWaiting>();
			BaseWnd.InitCollider(go, string.Empty, true);
		}
		if (mInstance.lbText != null)
			mInstance.lbText.text = text ?? string.Empty;
	}

	public static void Show(int mainID, int subID, string text)
	{
		Show((uint)mainID, (uint)subID, text);
	}

	public static void Hide()
	{
		if (mInstance != null)
		{
			Destroy(mInstance.gameObject);
			// Cleared here as well as in OnDestroy because Destroy takes effect later, so a Show
			// in the same frame creates a new overlay.
			mInstance = null;
		}
	}

	//收到消息: 正在等的是这个主消息(或不限消息)时关闭
	public static void Hide(uint mainID, uint subID)
	{
		if (WaitMainID == 0 || WaitMainID == mainID)
			Hide();
	}

	void OnDestroy()
	{
		if (mInstance == this)
			mInstance = null;
	}
}
