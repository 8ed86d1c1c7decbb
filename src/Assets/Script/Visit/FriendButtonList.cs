/*
 * Slide-out bar holding the three social buttons. The instance registers itself statically in
 * Start. Once CityMain reports a login, Update builds the buttons a single time, sizes the
 * background, and tweens the drag item to its hidden or shown height. Clicking the bar toggles it;
 * losing selection, or ForcusHideButtons called from a button, hides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Wnd;
public class FriendButtonList : MonoBehaviour {
	const int BUTTON_COUNT_PER_LINE = 5;
	const int BUTTON_SIZE = 92;
	private static FriendButtonList m_hInstance;
	public Transform m_objDragItem;
	public UISprite m_spBg;
	public int m_iHideY = 270;
	/// <summary>
	/// Buttons already created, keyed by type, so that later UpdateButton calls reuse them instead
	/// of loading them again.
	/// </summary>
	public XMap<int, object> m_btList = new XMap<int, object>();
	private bool m_bInit = false;
	private bool m_bHide = true;
	enum ButtonEnum
	{
		BtnFriendE = 1,
		BtnVisitE,
		BtnVisitRecordE
	};
	int[] m_iShowButtonList = new int[]{(int)ButtonEnum.BtnFriendE, (int)ButtonEnum.BtnVisitE, (int)ButtonEnum.BtnVisitRecordE};
	private TweenPosition m_tp;

	// Use this for initialization
	void Start () 
	{
		m_hInstance = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!m_bInit && CityMain.HasLogined())
		{
			m_bInit = true;
			InitButton();
		}
	}

	/// <summary>
	/// Clears the static instance so that ForcusHideButtons and GetInstance do not reach a
	/// destroyed object.
	/// </summary>
	void OnDestroy()
	{
		m_hInstance = null;
	}

	void InitButton()
	{
		UpdateButton();
		Move();
	}

	void UpdateButton ()
	{
		FriendButton friend = null;
		object obj = null;
		List<Transform> listBt = new List<Transform>();
		bool needLoad = false;
		int iStep = 0;
		foreach (int iType in m_iShowButtonList)
		{
			iStep++;
			// Existing buttons are re-initialised and collected directly; missing ones are loaded
			// and added to the map when their prefab arrives.
			if (m_btList.TryGetValue(iType, out obj))
			{
				friend = (FriendButton)obj;
				friend.InitButton(iType);
				listBt.Add(friend.transform);
			}
			else
			{
				needLoad = true;
				FriendButton.Create(m_objDragItem.gameObject, iType, delegate(GameObject go)
				                    {
					FriendButton dButton = go.GetComponent<FriendButton>();
					m_btList.Add(iType, dButton);
					listBt.Add(dButton.transform);
					if (iStep >= m_iShowButtonList.Length)
					{
						OnLoadFinish(listBt);
					}
				});
			}
		}
		if (needLoad)
		{
			OnLoadFinish (listBt);
		}
	}

	void OnLoadFinish(List<Transform> listBt)
	{
		SortChildren.Sort(listBt, BUTTON_SIZE, BUTTON_SIZE, BUTTON_COUNT_PER_LINE, BUTTON_COUNT_PER_LINE, SortChildren.Side.Right);
		Vector3 scale = m_spBg.transform.localScale;
		// The background width uses at most five columns, and the line count rounds up. For
		// example, 7 buttons give 5 columns and 2 lines, so the scale is 470 by 194.
		int row = (listBt.Count > BUTTON_COUNT_PER_LINE) ? BUTTON_COUNT_PER_LINE : listBt.Count;
		int ex = listBt.Count%BUTTON_COUNT_PER_LINE;
		int line = listBt.Count/BUTTON_COUNT_PER_LINE;
		if (ex != 0)
		{
			line++;
		}
		scale.x = BUTTON_SIZE*row + 10;
		scale.y = BUTTON_SIZE*line + 10;
		m_spBg.transform.localScale = scale;
	}

	void Move()
	{
		Vector3 toPos = m_objDragItem.localPosition;
		// Hidden sets y to m_iHideY (270 by default) and shown sets y to 400; x and z keep their
		// current values.
		if (m_bHide)
		{
			toPos.y = m_iHideY;
		}
		else
		{
			toPos.y = 400;
		}
		
		// A new TweenPosition is added for each move and is destroyed in MoveEnd when it finishes.
		m_tp = m_objDragItem.gameObject.AddComponent<TweenPosition>();
		m_tp.from = m_objDragItem.localPosition;
		m_tp.to = toPos;
		m_tp.onFinished = MoveEnd;
		m_tp.duration = 0.3f;
	}

	void MoveEnd(UITweener tween)
	{
		Destroy(tween);
	}

	void OnClick()
	{
		m_bHide = !m_bHide;
		Move();
	}

	private void OnSelect(bool bSelect)
	{
		if (!bSelect)
		{
			BoxCollider col = UICamera.lastHit.collider as BoxCollider;
			if (col)
			{
				Transform t = col.transform;
				if (MasterWnd.Wnd is OnlineGiftBagTip || t == m_objDragItem || t.parent == m_objDragItem)
				{
					return;
				}
			}
			HideButtons();
		}
	}

	public void HideButtons()
	{
		m_bHide = true;
		Move();
	}

	public static void ForcusHideButtons()
	{
		if (m_hInstance != null)
		{
			m_hInstance.HideButtons();
		}
	}

	public static FriendButtonList GetInstance
	{
		get
		{
			return m_hInstance;
		}
	}
}
