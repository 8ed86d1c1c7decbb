/*
 * Fills one defender slot on a resource spot with a name, a power or level line, and an icon. The
 * icon comes either from the monster table by monster id or from a player's team-member record.
 */
using UnityEngine;

/// <summary>
/// 资源点的防守单位(依附武将或野怪)
/// </summary>
public class DependItem : MonoBehaviour
{
    /// <summary>
    /// 名字
    /// </summary>
    public UILabel m_lbName;
    /// <summary>
    /// 战力或等级
    /// </summary>
    public UILabel m_lbPower;
    /// <summary>
    /// 头像
    /// </summary>
    public UISprite m_spIcon;

    /// <summary>
    /// 野怪防守
    /// </summary>
    /// <param name="iMonsterID">野怪ID</param>
    public void Init(uint iMonsterID)
    {
        G_MonsterBaseInfo monster = new G_MonsterBaseInfo();
        // The monster's name and level are read from the script data for this id.
        ScriptInfo.GetMonsterBaseInfoData((int)iMonsterID, ref monster);

        m_lbName.text = ChatInput.BytesToString(monster.cName);
        m_lbPower.text = UILabelEx.Format("等级：{0}", monster.iGrade);
        // The monster icon name is "tx_m" followed by the id. For example, monster 12 uses
        // "tx_m12".
        m_spIcon.spriteName = "tx_m" + iMonsterID;
    }

    /// <summary>
    /// 玩家防守，dwUserID 为0则此位没有防守者
    /// </summary>
    /// <param name="info">防守者</param>
    public void Init(ResFightTeamMemInfo info)
    {
        // A zero user id is an empty slot. It shows the no-defender text and clears the power line
        // and the icon.
        if (0 == info.dwUserID)
        {
            m_lbName.text = UILabelEx.Get("无人防守");
            m_lbPower.text = string.Empty;
            m_spIcon.spriteName = string.Empty;
            return;
        }
        m_lbName.text = info.cNickName;
        m_lbPower.text = UILabelEx.Format("战力：{0}", info.iFightingPower);
        m_spIcon.spriteName = "tx_" + info.iOccupation;
    }
}
