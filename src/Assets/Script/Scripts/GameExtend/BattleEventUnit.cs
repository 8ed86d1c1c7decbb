/*
 * Adds itself to BattleEventManager in Awake and removes itself in OnDestroy, so the manager's
 * list follows the unit's lifetime.
 */
using UnityEngine;

/// <summary>
/// 城镇地图上的一个战斗事件单位，存在时登记到 BattleEventManager
/// </summary>
public class BattleEventUnit : MonoBehaviour
{
    /// <summary>事件类型</summary>
    public int m_iEventType;

    void Awake()
    {
        BattleEventManager.Register(this);
    }

    void OnDestroy()
    {
        BattleEventManager.Unregister(this);
    }
}
