/*
 * Shows short-lived messages on the toast layer or a given parent, at most three at a time, while
 * extra requests wait in a queue. Each shown toast destroys itself after LIFE_TIME. Its OnDestroy
 * removes it from the showing list and shows the next queued one, so the queue drains as toasts
 * expire. Helper methods build localized texts for errors, rewards and upgrades before calling
 * Show.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 飘字提示: 在 "PanelUI 3 Toast" 下显示一行文字, 一段时间后消失. 同时最多显示 MAX_SHOW 条, 其余排队.
/// 文本可以用 MakeParam/JoinParam 拼成 "类型:参数|参数;类型:参数..." 的图文混排.
/// </summary>
public class Toast : MonoBehaviour
{
	public const string PATH = "DynamicPrefabs/UIToast/Toast";
	public const float LIFE_TIME = 2f;
	const int MAX_SHOW = 3;

	public UILabel lbText;

	struct Pending
	{
		public string text;
		public GameObject parent;
		public string path;
	}

	static Queue<Pending> mQueue = new Queue<Pending>();
	static List<Toast> mShowing = new List<Toast>();

	/// 显示过的最后一条
	public static string LastText = string.Empty;

	public static void Show(string text, GameObject parent = null, string path = PATH)
	{
		Pending p = new Pending();
		p.text = text;
		p.parent = parent;
		p.path = string.IsNullOrEmpty(path) ? PATH : path;
		// Destroyed toasts read as null and would otherwise still count toward the limit.
		mShowing.RemoveAll(t => t == null);
		if (mShowing.Count >= MAX_SHOW)
		{
			mQueue.Enqueue(p);
			return;
		}
		ShowNow(p);
	}

	static void ShowNow(Pending p)
	{
		Debug.Log("Toast: " + p.text);
		LastText = p.text;
		GameObject parent = p.parent != null ? p.parent : BaseWnd.GetLayer(BaseWnd.LAYER_TOAST);
		AssetBundleLoader.AddChild(parent, p.path, null, delegate(GameObject go)
		{
			Toast t = go.GetComponent<Toast>();
			if (t == null)
				t = go.AddComponent<Toast>();
			if (t.lbText == null)
				t.lbText = go.GetComponentInChildren<UILabel>();
			if (t.lbText != null)
				t.lbText.text = p.text;
			// A toast counts as showing only from here, once its object exists.
			mShowing.Add(t);
			Destroy(go, LIFE_TIME);
		});
	}

	void OnDestroy()
	{
		mShowing.Remove(this);
		Dequeue();
	}

	/// 显示队列中的下一条
	public static void Dequeue()
	{
		mShowing.RemoveAll(t => t == null);
		if (mQueue.Count > 0 && mShowing.Count < MAX_SHOW)
			ShowNow(mQueue.Dequeue());
	}

	public static void ClearQueue()
	{
		mQueue.Clear();
	}

	/// 清掉正在显示的和排队的
	public static void ClearToasts()
	{
		// The queue is emptied first so OnDestroy of the removed toasts finds nothing to show.
		mQueue.Clear();
		foreach (Toast t in mShowing.ToArray())
		{
			if (t != null)
				Destroy(t.gameObject);
		}
		mShowing.Clear();
	}

	/// 错误提示: 错误码对应的文字
	public static void Error<T>(IDictionary<T, string> dict, T key)
	{
		string text;
		if (dict != null && dict.TryGetValue(key, out text))
			Show(UILabelEx.Get(text));
		else
			Show(UILabelEx.Get("未知错误") + " " + key);
	}

	/// 成功提示
	public static void Success(CMD_GAME sub)
	{
		Show(UILabelEx.Get(sub.ToString()));
	}

	/// 建筑升级
	public static void BuildingUpgrade(string strBuildingName, int iGrade)
	{
		Show(UILabelEx.Format("{0}升级到{1}级", strBuildingName, iGrade));
	}

	/// 领主数据变化(获得的资源)
	public static void Rewarded(ref CMD_G_MasterData before, ref CMD_G_MasterData after)
	{
		List<string> list = new List<string>();
		AddDelta(list, "金币", after.iGold - before.iGold);
		AddDelta(list, "钻石", after.iDiamond - before.iDiamond);
		AddDelta(list, "粮食", after.iFood - before.iFood);
		AddDelta(list, "体力", after.iStamina - before.iStamina);
		AddDelta(list, "经验", after.iGradeXp - before.iGradeXp);
		if (list.Count > 0)
			Show(string.Join(" ", list.ToArray()));
	}

	static void AddDelta(List<string> list, string name, int delta)
	{
		if (delta != 0)
			list.Add(UILabelEx.Get(name) + (delta > 0 ? "+" : "") + delta);
	}

	/// 获得物品
	public static void Rewarded(int iItemID, int iCount)
	{
		Show(UILabelEx.Format("获得物品{0} x{1}", iItemID, iCount));
	}

	/// 一段图文: type 为 "string"(文字) 或 "icon"(图集, 图名, x, y)
	public static string MakeParam(string type, string[] param)
	{
		// E.g. type "string" with {"a","b"} gives "string:a|b"; JoinParam then separates such
		// segments with ";".
		return type + ":" + string.Join("|", param);
	}

	public static string JoinParam(List<string> param)
	{
		return string.Join(";", param.ToArray());
	}
}
