using UnityEngine;

/// <summary>
/// 生产中的窗口: 剩余时间, 加速按钮(先问服务器要花多少钻石, 确认后加速); 可以收获时关闭
/// </summary>
public class ProductSpeedPanel : BaseBuildingPanel
{
	public const string PATH = "BuildingPanel/ProductSpeedPanel";

	public UILabel m_lbTime;		//剩余时间
	public GameObject m_btnSpeed;	//加速

	public static void Create(int iBuildingID)
	{
		CreatePanel(PATH, iBuildingID);
	}

	protected override void ExtraDataInit()
	{
		GlobalMethod.RegistObjectMessage(m_btnSpeed, gameObject, "OnButtonSpeed", UIButtonMessage.Trigger.OnClick, true);
		UpdateData();
	}

	protected override void UpdateData()
	{
		if (m_Bulding.mainState != BuildingMainState.eProducting)
		{
			OnButtonExit();
		}
	}

	void Update()
	{
		if (m_Bulding != null && m_lbTime != null)
		{
			m_lbTime.text = GlobalMethod.TimeToString(m_Bulding.iProductTimeLeft);
		}
	}

	void OnButtonSpeed()
	{
		BuildingManager.SendProductSpeedInfoMsg(m_Bulding.iBuildingID);
	}
}
