/*
 * Fills the world boss result window from the reward message, shows each value with a leading plus
 * sign, and reveals the back-to-town button.
 */
using UnityEngine;

/// <summary>
/// 世界BOSS战斗结果（DynamicPrefabs/WorldBoss/WndBossBattleResult）：获得的金币、钻石、经验
/// </summary>
public class WndBossBattleResult : MonoBehaviour
{
    public UILabel m_lbGold;
    public UILabel m_lbDiamond;
    public UILabel m_lbExp;
    public BtBackToTown m_BtBackToTown;

    public void InterfaceInit(CMD_G_WorldBossBattleReward wbr)
    {
        m_lbGold.text = "+" + wbr.iGold;
        m_lbDiamond.text = "+" + wbr.iDiamod;
        m_lbExp.text = "+" + wbr.iCurrentExp;
        m_BtBackToTown.gameObject.SetActive(true);
    }
}
