/*
 * Fills the PVP victory page with "+value" reward labels and lists the won items through the mob
 * victory page's shared GoodsText formatter.
 */
using UnityEngine;

/// <summary>
/// 战斗结果：PVP胜利页，显示金币、经验、军衔经验、PVP积分与获得的物品
/// </summary>
public class WndBrPvpWin : MonoBehaviour
{
    public UILabel m_lbGold;
    public UILabel m_lbExp;
    public UILabel m_lbRankExp;
    public UILabel m_lbPvpPoint;
    public UILabel m_lbGoods;

    public void SetData(CMD_G_PVPFightingReward fr)
    {
        m_lbGold.text = "+" + fr.iGold;
        m_lbExp.text = "+" + fr.iCurrentExp;
        m_lbRankExp.text = "+" + fr.iRankExp;
        m_lbPvpPoint.text = "+" + fr.iPvpPoint;
        m_lbGoods.text = WndBrMobWin.GoodsText(fr.iGoods, fr.iCount);
    }
}
