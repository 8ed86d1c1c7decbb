/*
 * Keeps a static list of battle event units, which add and remove themselves, and finds one by
 * event type. Duplicate registration is ignored.
 */
using System.Collections.Generic;

/// <summary>
/// 城镇地图上的战斗事件：按事件类型找到地图上的战斗事件单位（任务引导时移动镜头到它）
/// </summary>
public class BattleEventManager
{
    private static List<BattleEventUnit> m_listUnits = new List<BattleEventUnit>();

    public static void Register(BattleEventUnit unit)
    {
        if (!m_listUnits.Contains(unit))
            m_listUnits.Add(unit);
    }

    public static void Unregister(BattleEventUnit unit)
    {
        m_listUnits.Remove(unit);
    }

    /// <summary>
    /// 类型为 iType 的战斗事件单位，没有时为空
    /// </summary>
    public static BattleEventUnit GetEventEvent(int iType)
    {
        // Destroyed Unity objects compare equal to null, so such entries are purged before
        // scanning. The first unit of the type in registration order is returned.
        m_listUnits.RemoveAll(u => u == null);
        foreach (BattleEventUnit unit in m_listUnits)
        {
            if (unit.m_iEventType == iType)
                return unit;
        }
        return null;
    }
}
