/*
 * Moves the selection highlight: the old building is turned off before the new one is turned on,
 * and passing null clears the highlight.
 */
using UnityEngine;

/// <summary>
/// 标记当前选中的建筑(同时只有一个)
/// </summary>
public class BuildingMarkMain
{
	private static BuildingModel m_selected;

	public static void UpdateSelectedBuilding(BuildingModel building)
	{
		if (m_selected == building)
		{
			return;
		}
		if (m_selected != null)
		{
			m_selected.SetBeSelected(false);
		}
		m_selected = building;
		if (m_selected != null)
		{
			m_selected.SetBeSelected(true);
		}
	}
}
