/*
 * Speed panel for a building that is producing: it watches eProducting, shows iProductTimeLeft,
 * and the speed button sends the production speed-cost request for this building's ID. Create
 * opens it for a building ID.
 */
using UnityEngine;

/// <summary>
/// 生产中的窗口: 剩余时间, 加速按钮(先问服务器要花多少钻石, 确认后加速); 可以收获时关闭
/// </summary>
public class ProductSpeedPanel : BuildingSpeedPanel
{
	public const string PATH = "BuildingPanel/ProductSpeedPanel";

	public static void Create(int iBuildingID)
	{
		CreatePanel(PATH, iBuildingID);
	}

	protected override BuildingMainState SpeedState { get { return BuildingMainState.eProducting; } }
	protected override int TimeLeft { get { return m_Bulding.iProductTimeLeft; } }

	protected override void SendSpeedInfo()
	{
		BuildingManager.SendProductSpeedInfoMsg(m_Bulding.iBuildingID);
	}
}
