/*
 * Fills one row of the team ranking with the leader's name, the member count, the team name and
 * the team power. Unlike the player rows, it has no click handling. It keeps the team ID and turns
 * the zero-based rank into a shown rank with a medal badge for the top three.
 */
using UnityEngine;

public class LBTeamItem : MonoBehaviour
{
    private uint m_iTeamId;

    public UISprite m_SpBadge      = null;
    public ArtDigits m_adRank      = null;
    public UILabel m_lbAdmin    = null;
    public UILabel m_lbCount    = null;
    public UILabel m_lbTeamName = null;
    public UILabel m_lbTeamPower= null;

    public void SetData(uint iTeamId, int iRank, string szAdmin, int iCount, string szTeamName, int iTeamPower)
    {
        // For example, 0 becomes 1 and shows badge "win_1", while 3 becomes 4 and hides the badge.
        ++iRank;
        m_iTeamId = iTeamId;

        // 排名
        if (null != m_adRank) {
            m_adRank.SetValueEffect(iRank, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
            // The badge is only touched when the rank digits are assigned as well.
            if (null != m_SpBadge) {
                switch (iRank) {
                    case 1:
                    case 2:
                    case 3:
                        m_SpBadge.gameObject.SetActive(true);
                        m_SpBadge.spriteName = "win_" + iRank;
                        break;
                    default:
                        m_SpBadge.gameObject.SetActive(false);
                        break;
                }
            }
        }
        // 军团长
        if (null != m_lbAdmin) {
            // ToString is called on szAdmin, so a null leader name throws rather than showing
            // blank. The same holds for szTeamName below.
            m_lbAdmin.text = "[692a00]" + szAdmin.ToString() + "[-]";
        }
        // 人数
        if (null != m_lbCount) {
            m_lbCount.text = "[692a00]" + iCount.ToString() + "[-]";
        }
        // 军团名称
        if (null != m_lbTeamName) {
            m_lbTeamName.text = "[692a00]" + szTeamName.ToString() + "[-]";
        }
        // 战力
        if (null != m_lbTeamPower) {
            // Team power is the highlighted column.
            m_lbTeamPower.text = "[ffeeac]" + iTeamPower.ToString() + "[-]";
        }
    }

    private void CheckPlayeInfo()
    {
    }
}
