/*
 * Popup listing the privileges of one privilege list id. Init reads the list, loads one
 * VIPPrivilegeItem per entry into the grid object and counts pages. It then opens the popup and
 * wires the exit and right-arrow buttons. The right arrow asks the grid's MyGrid to move right.
 */
using Wnd;
using UnityEngine;
public class VIPPrivilegesPanel : PopupWnd
{
	public GameObject m_btExit;			// 关闭按钮
	public GameObject m_PrivilegeList;	// 特权预览列表，grid
	public GameObject m_btRightArrow;

	private int		m_iItemWight	= 120;
	private int		m_iItemHeight	= 120;
	private int		m_iItemRow = 1;
	private int		m_iItemColumn = 1;

	private int		m_iTotalPage;

	void Start ()
	{
		
	}

	void Update ()
	{
	}

	protected override void Init(object param)
	{
		int iPriID = (int)param;
		G_VipPriList priInfo = new G_VipPriList();
		ScriptInfo.GetVipPriList(iPriID,ref priInfo);

		for (int i=0;i<priInfo.iPriNum;++i)
		{
			// With one row and one column, every item starts a new page, so three items give three
			// pages.
			if (i%(m_iItemRow*m_iItemColumn) == 0)
			{
				++m_iTotalPage;
			}

			VIPPrivilegeItem.CreateItem(m_PrivilegeList,priInfo.iPriList[i],delegate(GameObject go) {
				Vector3 pos = go.transform.localPosition;
				pos.x = (i%m_iItemRow)*m_iItemWight + m_iItemRow*m_iItemWight*(m_iTotalPage-1);
				pos.y = -((i-m_iItemRow*m_iItemColumn*(m_iTotalPage-1))/m_iItemRow)*m_iItemHeight;
				go.transform.localPosition = pos;
			});
		}

		OnOpen();
		GlobalMethod.RegistObjectMessage(m_btExit,base.gameObject,"ClickExit");
		GlobalMethod.RegistObjectMessage(m_btRightArrow,base.gameObject,"ClickRightArrow");
	}

	void ClickExit()
	{
		// The object is destroyed before OnClose runs.
		GameObject.Destroy(this.gameObject);
		OnClose();
	}

	// 显示对话框
	public static void Open(object param)
	{
		PopupWnd.Create("DynamicPrefabs/VIP/VIPPrivilegesPanel",param,false);
	}

	void ClickRightArrow()
	{
		m_PrivilegeList.GetComponent<MyGrid>().ToRight();
	}
}
