/*
 * Shows pop-ups one at a time. Create either queues a request or loads it at once. When the shown
 * pop-up is destroyed, OnDestroy clears Instance and calls Dequeue to load the next queued one, so
 * closing a pop-up moves the queue forward.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 弹出窗口: 在 "PanelUI 2 MessageBox" 下, 一次显示一个(PopupWnd.Instance), 其余排队,
/// 当前的关闭(销毁)后显示下一个.
/// </summary>
public class PopupWnd : BaseWnd
{
	struct Pending
	{
		public string path;
		public object param;
		public AssetBundleLoader.DelegateAdded onCreated;
	}

	public static PopupWnd Instance = null;
	static Queue<Pending> mQueue = new Queue<Pending>();

	/// 弹出窗口; bQueue 为 true 且已有弹出窗口时排队, 否则立即显示
	public static void Create(string path, object param = null, bool bQueue = true, AssetBundleLoader.DelegateAdded onCreated = null)
	{
		Pending p = new Pending();
		p.path = path;
		p.param = param;
		p.onCreated = onCreated;
		// With bQueue false, the new pop-up appears beside the current one and replaces it as
		// Instance.
		if (bQueue && Instance != null)
		{
			mQueue.Enqueue(p);
			return;
		}
		Show(p);
	}

	static void Show(Pending p)
	{
		// param goes to Init inside the callback, not to AddChild.
		AssetBundleLoader.AddChild(GetLayer(LAYER_MESSAGEBOX), FullPath(p.path), null, delegate(GameObject go)
		{
			PopupWnd wnd = go.GetComponent<PopupWnd>();
			if (wnd != null)
			{
				Instance = wnd;
				wnd.Init(p.param);
			}
			if (p.onCreated != null)
				p.onCreated(go);
		});
	}

	/// 显示队列中的下一个
	public static void Dequeue()
	{
		if (Instance != null || mQueue.Count == 0)
			return;
		Show(mQueue.Dequeue());
	}

	public static void ClearQueue()
	{
		mQueue.Clear();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (Instance == this)
		{
			Instance = null;
			Dequeue();
		}
	}
}
