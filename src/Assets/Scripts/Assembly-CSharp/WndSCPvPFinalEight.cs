/*
 * Shows the player's fight team name and the time left in the first activity of type
 * SCPvPFinalEight. Create passes ServerClanPvPData.myData as the window parameter, and InitDisplay
 * passes it on after one frame. UpdateDisplay ignores obj and reads the static data sources
 * directly.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 跨服战队战八强: 自己的战队和活动剩余时间; 活动状态更新时(ActivitiesNetMsg)刷新
/// </summary>
public class WndSCPvPFinalEight : MasterWnd
{
	public UILabel m_lbTeamName;
	public UILabel m_lbLeftTime;

	public static void Create()
	{
		MasterWnd.Create("Activities/WndSCPvPFinalEight", ServerClanPvPData.myData);
	}

	protected override IEnumerator InitDisplay()
	{
		yield return null;
		UpdateDisplay(mParam);
	}

	public override void UpdateDisplay(object obj = null)
	{
		CMD_G_FightTeamBase team = ServerClanPvPData.GetFightTeamBase();
		m_lbTeamName.text = string.IsNullOrEmpty(team.cFightTeamName) ? UILabelEx.Get("您还没有战队") : team.cFightTeamName;

		ActivitiesData data = ActivitiesData.GetFirstDataByType((int)E_ActivityType.E_Type_SCPvPFinalEight);
		// If no activity of this type exists, the activity counts as ended.
		m_lbLeftTime.text = data == null ? UILabelEx.Get("活动已经结束啦") : GlobalMethod.TimeToString(data.GetStatusTime());
	}
}
