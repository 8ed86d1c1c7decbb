/*
 * VIP overview popup. Init reads every configured VIP grade and creates one clickable item per
 * grade, then repositions the grid. A click closes the popup and, depending on the flag given to
 * Create, opens either the privileges view or the pay panel for that grade.
 */
using UnityEngine;

/// <summary>
/// VIP 一览: 列出全部 VIP 等级; 只看时点一项显示它的特权, 否则点一项开通(续费)它
/// </summary>
public class VIPCheckPanel : PopupWnd
{
	public GameObject m_vipItemList;
	public GameObject m_btClose;

	bool m_bOnlyCheck;

	/// bOnlyCheck: true 只看特权, false 选要开通的 VIP
	public static void Create(bool bOnlyCheck)
	{
		PopupWnd.Create("DynamicPrefabs/VIP/VIPCheckPanel", bOnlyCheck, false);
	}

	protected override void Init(object param)
	{
		base.Init(param);
		// The parameter must be a bool, since the cast throws on anything else.
		m_bOnlyCheck = (bool)param;
		GlobalMethod.RegistObjectMessage(m_btClose, base.gameObject, "OnClose");

		G_VipGradeList vipGradeList = new G_VipGradeList();
		ScriptInfo.GetVipGradeList(ref vipGradeList);
		for (int i = 0; i < vipGradeList.iGradeNum; ++i)
		{
			// Items are created in table order; each one routes its click to ClickVIPItem with the
			// item object.
			VIPItem.CreateItem(m_vipItemList, vipGradeList.iGradeList[i], delegate(GameObject go) {
				GlobalMethod.RegistObjectMessage(go, base.gameObject, "ClickVIPItem", UIButtonMessage.Trigger.OnClick, true);
			});
		}

		UIGrid grid = m_vipItemList.GetComponent<UIGrid>();
		if (grid != null)
			grid.Reposition();
	}

	void ClickVIPItem(GameObject param)
	{
		// The grade is read from the clicked item before the popup closes.
		int iVipGrade = param.GetComponent<VIPItem>().GetVipGrade();
		OnClose();

		if (m_bOnlyCheck)
			VIPPrivilegesPanel.Open(iVipGrade);
		else
			VIPPayPanel.Create(iVipGrade, true);
	}
}
