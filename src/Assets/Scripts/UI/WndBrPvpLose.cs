/*
 * Shows the gold, experience and rank experience from a lost PVP fight, each as a "+value" label.
 */
using UnityEngine;

/// <summary>
/// 战斗结果：PVP失败页，显示获得的金币、经验与军衔经验
/// </summary>
public class WndBrPvpLose : MonoBehaviour
{
    public UILabel m_lbGold;
    public UILabel m_lbExp;
    public UILabel m_lbRankExp;

    public void SetData(CMD_G_PVPFightingReward fr)
    {
        m_lbGold.text = "+" + fr.iGold;
        m_lbExp.text = "+" + fr.iCurrentExp;
        m_lbRankExp.text = "+" + fr.iRankExp;
    }
}
