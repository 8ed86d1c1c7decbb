/*
 * Switches the battle result window to a single page. SetWnd activates only the page that matches
 * the result type and always shows the back-to-town button.
 */
using UnityEngine;

/// <summary>
/// 战斗结果窗口（DynamicPrefabs/WndBattleResult）：按战斗类型与胜负显示其中一页，
/// 下方的返回按钮（BtBackToTown）回到城镇
/// </summary>
public class WndBattleResultNew : MonoBehaviour
{
    public enum EWndType
    {
        MobWin,     //打怪胜利
        MobLose,    //打怪失败
        PvpWin,     //PVP胜利
        PvpLose,    //PVP失败
        TowerWin,   //元素塔胜利
    }

    public WndBrMobWin m_MobWin;
    public WndBrMobLose m_MobLose;
    public WndBrPvpWin m_PvpWin;
    public WndBrPvpLose m_PvpLose;
    public BtBackToTown m_BtBackToTown;

    public void SetWnd(EWndType type)
    {
        // TowerWin has no page of its own and reuses the mob victory page.
        m_MobWin.gameObject.SetActive(type == EWndType.MobWin || type == EWndType.TowerWin);
        m_MobLose.gameObject.SetActive(type == EWndType.MobLose);
        m_PvpWin.gameObject.SetActive(type == EWndType.PvpWin);
        m_PvpLose.gameObject.SetActive(type == EWndType.PvpLose);
        m_BtBackToTown.gameObject.SetActive(true);
    }
}
