/*
 * Speed panel for a building being built or upgraded: it watches eUpGrading, shows
 * iUpGradeTimeLeft, and the speed button sends the upgrade speed-cost request for this building's
 * ID. Create opens it for a building ID.
 */
using UnityEngine;

/// <summary>
/// 建造(升级)中的窗口: 剩余时间, 加速按钮(先问服务器要花多少钻石, 确认后加速); 升级完成时关闭
/// </summary>
public class UpgradeSpeedPanel : BuildingSpeedPanel
{
	public const string PATH = "BuildingPanel/UpgradeSpeedPanel";

	public static void Create(int iBuildingID)
	{
		CreatePanel(PATH, iBuildingID);
	}

	protected override BuildingMainState SpeedState { get { return BuildingMainState.eUpGrading; } }
	protected override int TimeLeft { get { return m_Bulding.iUpGradeTimeLeft; } }

	protected override void SendSpeedInfo()
	{
		BuildingManager.SendUpgradeSpeedInfoMsg(m_Bulding.iBuildingID);
	}
}
