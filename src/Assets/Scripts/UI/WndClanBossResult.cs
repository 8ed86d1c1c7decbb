/*
 * Fills the clan timed boss result. Damage and the boss's remaining HP show as plain numbers, food
 * and contribution show as "+value", and then the back-to-town button is shown.
 */
using UnityEngine;

/// <summary>
/// 战队定时BOSS战斗结果（DynamicPrefabs/WndClanBossResult）：造成的伤害、获得的战队粮食与贡献、BOSS剩余血量
/// </summary>
public class WndClanBossResult : MonoBehaviour
{
    public UILabel m_lbHurt;
    public UILabel m_lbFood;
    public UILabel m_lbContribute;
    public UILabel m_lbBossHp;
    public BtBackToTown m_BtBackToTown;

    public void InterfaceInit(CMD_G_FTTimeBossFightReturn ftr)
    {
        m_lbHurt.text = ftr.iHurt.ToString();
        m_lbFood.text = "+" + ftr.iFTFood;
        m_lbContribute.text = "+" + ftr.iFTContribute;
        m_lbBossHp.text = ftr.iCurrentHP.ToString();
        m_BtBackToTown.gameObject.SetActive(true);
    }
}
