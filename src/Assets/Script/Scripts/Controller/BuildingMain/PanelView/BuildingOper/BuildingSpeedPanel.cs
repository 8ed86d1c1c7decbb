/*
 * Base for panels shown while a building stays in one state: every frame it writes the state's
 * remaining seconds as text, and the speed button hands off to the subclass to request the diamond
 * cost. Whenever data is updated and the building has left that state, the panel closes itself.
 * Subclasses supply the state, the time left and the request.
 */
using UnityEngine;

/// <summary>
/// 建筑在某个状态(升级中, 生产中)时的窗口: 剩余时间, 加速按钮(先问服务器要花多少钻石, 确认后加速); 建筑离开这个状态时关闭
/// </summary>
public abstract class BuildingSpeedPanel : BaseBuildingPanel
{
	public UILabel m_lbTime;		//剩余时间
	public GameObject m_btnSpeed;	//加速

	/// 窗口对应的建筑状态
	protected abstract BuildingMainState SpeedState { get; }
	/// 这个状态剩下的时间(秒)
	protected abstract int TimeLeft { get; }
	/// 问服务器加速要花多少钻石
	protected abstract void SendSpeedInfo();

	protected override void ExtraDataInit()
	{
		GlobalMethod.RegistObjectMessage(m_btnSpeed, gameObject, "OnButtonSpeed", UIButtonMessage.Trigger.OnClick, true);
		// Running the state check once at init means a panel opened for a building that has
		// already left the state closes straight away.
		UpdateData();
	}

	protected override void UpdateData()
	{
		if (m_Bulding.mainState != SpeedState)
		{
			OnButtonExit();
		}
	}

	void Update()
	{
		if (m_Bulding != null && m_lbTime != null)
		{
			m_lbTime.text = GlobalMethod.TimeToString(TimeLeft);
		}
	}

	void OnButtonSpeed()
	{
		SendSpeedInfo();
	}
}
