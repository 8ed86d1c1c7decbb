/*
 * Shows the experience and gold from a lost mob fight as "+value" labels.
 */
using UnityEngine;

/// <summary>
/// 战斗结果：打怪失败页，显示仍获得的经验与金币
/// </summary>
public class WndBrMobLose : MonoBehaviour
{
    public UILabel m_lbExp;
    public UILabel m_lbGold;

    public void SetData(CMD_G_FightingReward fr)
    {
        m_lbExp.text = "+" + fr.iExperience;
        m_lbGold.text = "+" + fr.iGold;
    }
}
