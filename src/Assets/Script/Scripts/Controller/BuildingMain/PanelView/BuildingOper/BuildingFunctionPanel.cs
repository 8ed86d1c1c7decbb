/*
 * Window for a built building: shows the next-grade cost or a max-grade note, hides the upgrade
 * button at max grade, and shows the product button only for buildings that produce.
 */
using UnityEngine;

/// <summary>
/// 建筑功能窗口(已建的建筑): 升级(显示下一级需求), 能生产的建筑还有生产按钮(打开生产窗口)
/// </summary>
public class BuildingFunctionPanel : BaseBuildingPanel
{
	public const string PATH = "BuildingPanel/BuildingFunctionPanel";
	public const string PRODUCT_PATH = "BuildingPanel/ProductOnlyPanel";

	public UILabel m_lbNeed;			//升级需求
	public GameObject m_btnUpgrade;		//升级
	public GameObject m_btnProduct;		//生产

	public static void Create(int iBuildingID)
	{
		CreatePanel(PATH, iBuildingID);
	}

	protected override void ExtraDataInit()
	{
		GlobalMethod.RegistObjectMessage(m_btnUpgrade, gameObject, "OnButtonUpgrade", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(m_btnProduct, gameObject, "OnButtonProduct", UIButtonMessage.Trigger.OnClick, true);
		UpdateData();
	}

	protected override void UpdateData()
	{
		// Rerun on every refresh, so an upgrade that reaches the top grade hides the button while
		// the window is still open.
		if (m_Bulding.bMaxGrade)
		{
			m_lbNeed.text = UILabelEx.Get("已经是最高级");
			m_btnUpgrade.SetActive(false);
		}
		else
		{
			m_lbNeed.text = GetUpgradeNeedText();
			m_btnUpgrade.SetActive(true);
		}
		m_btnProduct.SetActive(m_Bulding.bHasProductType);
	}

	void OnButtonUpgrade()
	{
		if (!CalcLackResource())
			return;
		BuildingManager.SendUpGradeMsg(m_Bulding.iBuildingID);
		OnButtonExit();
	}

	void OnButtonProduct()
	{
		// The cave opens its own pet window; other buildings open the product window, which
		// replaces this one through MasterWnd.
		if (m_Bulding.iBuildingID == (int)E_BuildingID.洞穴)
			PetCavePanel.Create();		//宠物洞穴
		else
			CreatePanel(PRODUCT_PATH, m_Bulding.iBuildingID);
	}
}
