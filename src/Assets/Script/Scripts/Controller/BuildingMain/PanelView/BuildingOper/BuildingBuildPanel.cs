/*
 * Window for a building not yet built: shows the cost text, and when the build button passes the
 * resource check, sends the upgrade request and closes.
 */
using UnityEngine;

/// <summary>
/// 建造窗口(还没建的建筑): 显示建造需求, 建造按钮向服务器申请升到1级
/// </summary>
public class BuildingBuildPanel : BaseBuildingPanel
{
	public const string PATH = "BuildingPanel/BuildingBuildPanel";

	public UILabel m_lbNeed;		//建造需求
	public GameObject m_btnBuild;	//建造

	public static void Create(int iBuildingID)
	{
		CreatePanel(PATH, iBuildingID);
	}

	protected override void ExtraDataInit()
	{
		GlobalMethod.RegistObjectMessage(m_btnBuild, gameObject, "OnButtonBuild", UIButtonMessage.Trigger.OnClick, true);
		UpdateData();
	}

	protected override void UpdateData()
	{
		m_lbNeed.text = GetUpgradeNeedText();
	}

	void OnButtonBuild()
	{
		// On a shortage the window stays open.
		if (!CalcLackResource())
			return;
		BuildingManager.SendUpGradeMsg(m_Bulding.iBuildingID);
		OnButtonExit();
	}
}
