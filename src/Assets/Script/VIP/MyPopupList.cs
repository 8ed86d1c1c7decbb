/*
 * Drop-down list opened from its own GameObject's click. A click on an open list closes it.
 * Otherwise m_initFun is called with this list before building, and nothing opens when no texts
 * are present. Each item is a prefab child stacked below the button, with its label text and a
 * click handler that passes the item's parameter to m_clickFun after closing. m_goList is the only
 * open-state marker.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按钮上弹出的选择列表: 点按钮时先调 m_initFun, 再在按钮下弹出各项(预制 m_prefabPath, 底图 m_bgName),
/// 点一项调 m_clickFun(该项的参数) 并收起.
/// </summary>
public class MyPopupList : MonoBehaviour
{
	public CallBackFun m_clickFun;
	public PopupListInit m_initFun;
	public string m_prefabPath;
	public string m_bgName;
	public float m_itemHeight = 40f;

	List<string> m_texts = new List<string>();
	List<object> m_params = new List<object>();
	GameObject m_goList;

	public bool IsOpen
	{
		get { return m_goList != null; }
	}

	void OnClick()
	{
		// Clicking the button while open acts as a toggle.
		if (IsOpen)
		{
			Close();
			return;
		}

		if (m_initFun != null)
			m_initFun(this);

		if (m_texts.Count == 0)
			return;

		m_goList = NGUITools.AddChild(gameObject);
		m_goList.name = "PopupList";
		if (!string.IsNullOrEmpty(m_bgName))
		{
			UISprite bg = NGUITools.AddWidget<UISprite>(m_goList);
			bg.spriteName = m_bgName;
		}

		for (int i = 0; i < m_texts.Count; ++i)
		{
			// A per-iteration copy is needed because the lambda would otherwise capture the shared
			// loop variable and see m_texts.Count at click time.
			int index = i;
			// The item's parameter is also handed to the prefab on load.
			GameObject go = AssetBundleLoader.AddChild(m_goList, m_prefabPath, m_params[i], null);
			go.name = i.ToString();
			// Items stack downward from the button; with the default height of 40, item 0 sits at
			// -40 and item 2 at -120.
			go.transform.localPosition = new Vector3(0f, -(i + 1) * m_itemHeight, 0f);
			UILabel label = go.GetComponentInChildren<UILabel>();
			if (label != null)
				label.text = m_texts[i];
			NGUITools.AddWidgetCollider(go);
			UIEventListener.Get(go).onClick = delegate(GameObject item) {
				ClickItem(index);
			};
		}
	}

	void ClickItem(int index)
	{
		// The parameter is read first and the list closed before the callback, so the callback can
		// reopen the list.
		object param = m_params[index];
		Close();
		if (m_clickFun != null)
			m_clickFun(param);
	}

	public void Close()
	{
		if (m_goList != null)
		{
			Destroy(m_goList);
			m_goList = null;
		}
	}
}
