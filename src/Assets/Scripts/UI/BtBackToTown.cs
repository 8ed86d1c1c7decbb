/*
 * On click, clears the replay and battle state, records the window to reopen, then loads the Town
 * scene, where TownMain.Awake opens that window once.
 */
using UnityEngine;

/// <summary>
/// 战斗结果窗口上的返回按钮：结束战斗，回到城镇
/// </summary>
public class BtBackToTown : MonoBehaviour
{
    /// <summary>
    /// 是否在回放战斗（回放时可以随时结束战斗）
    /// </summary>
    public static bool m_bReplay = false;

    void OnClick()
    {
        m_bReplay = false;
        MasterData.Status = MasterData.MasterStatus.STAT_TOWN;
        BattleMain.m_bScenarioPassed = false;
        BattleMain.m_iSceneBg = 0;
        BattleMultiplayer.ClearData();
        BattleMain.SetReOpenWndName(MasterWnd.lastWindow);    // 回城后再打开的窗口(限时BOSS的攻击或奖励窗口)
        Loading.LoadLevel("Town");
    }
}
