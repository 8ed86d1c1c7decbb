/*
 * Renders one row of a ranking that lists a kill-streak count and a rank title, and attaches the
 * shared pop-up menu to it. SetData records the user ID, bumps the zero-based rank for display,
 * and writes colour-tagged text into each assigned label. A click retargets the single UIFloatMenu
 * instance to this row. The menu's selection callback either sends a view-user request through
 * CheckPlayeInfo or sends a friend request. Labels that are left unassigned are skipped, but the
 * click path always reads m_lbNickName.
 */
using System;
using UnityEngine;

public class LBNameItem : MonoBehaviour
{
    private uint m_iUserId;

    public UISprite m_SpBadge      = null;
    public ArtDigits m_adRank      = null;
    public UILabel m_lbChain    = null;
    public UILabel m_lbClass    = null;
    public UILabel m_lbLevel    = null;
    public UILabel m_lbNickName = null;
    public UILabel m_lbPower    = null;
    public UILabel m_lbRankName = null;

    public void SetData(uint iUserId, int iRank, int iChain, int iClass, int iLevel, string szNickName, int iPower, string szRankName)
    {
        // Converts the zero-based rank to the shown value. For example, rank 1 arrives as 0 and
        // shows "win_1", while 10 arrives as 9 and hides the badge.
        ++iRank;
        m_iUserId = iUserId;

        // 排名
        if (null != m_adRank) {
            m_adRank.SetValueEffect(iRank, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
            // The badge is changed only when both the rank digits and the badge sprite are
            // assigned.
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
        // 连斩
        if (null != m_lbChain) {
            // Streak count from the 连斩 column, drawn in the plain row colour.
            m_lbChain.text = "[692a00]" + iChain.ToString() + "[-]";
        }
        // 当前成就称号
        if (null != m_lbClass) {
            G_ClassStatus temp = new G_ClassStatus();
            // Fetches the class record for iClass and shows its trimmed name.
            ScriptInfo.GetClassStatus(iClass, ref temp);
            m_lbClass.text = "[692a00]" + Converter.RealTrim(ref temp.strName) + "[-]";
        }
        // 等级
        if (null != m_lbLevel) {
            m_lbLevel.text = "[692a00]" + iLevel.ToString() + "[-]";
        }
        // 玩家名称
        if (null != m_lbNickName) {
            // ToString is called on szNickName, so a null name throws here instead of showing
            // empty text.
            m_lbNickName.text = "[692a00]" + szNickName.ToString() + "[-]";
        }
        // 战力
        if (null != m_lbPower) {
            m_lbPower.text = "[692a00]" + iPower.ToString() + "[-]";
        }
        // 称霸战场称号
        if (null != m_lbRankName) {
            // The rank title is the highlighted column. szRankName must not be null for the same
            // reason as the nickname.
            m_lbRankName.text = "[ffeeac]" + szRankName.ToString() + "[-]";
        }
    }

    private void CheckPlayeInfo()
    {
        CMD_G_ViewUser temp_user = new CMD_G_ViewUser()
        {
            dwUserID = TownMain.GetMasterInfo().dwUserID,
            dwDstUserID = m_iUserId
        };
        byte[] buf = Converter.Struct2Bytes<CMD_G_ViewUser>(temp_user);
        // Sends the local master's ID together with this row's user ID, then closes the menu.
        HandleGameNetMessage.SendNetData(buf, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_VIEW_USER);
        UIFloatMenu.Close();
    }

    private void OnClick()
    {
        // 创建浮动菜单预制件
        if (null == UIFloatMenu.Instance) {
            // With no menu yet, the atlas is loaded and the menu is built with the two entries in
            // the callback.
            AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", null, (UIAtlas atlas, UISprite sp) => {
                UIFloatMenu.Create(Unit.goTemp, atlas, "win_tangkuang", "bt_lv");
                UIFloatMenu.Instance.Create(m_lbNickName.font, 25, new string[] { "查看", "加为好友" });
            });
        }
        // 设置并显示浮动菜单
        else {
            // Toggles the menu off when this same row is already its open target. Otherwise it
            // shows the menu.
            if (UIFloatMenu.Instance.IsOpen && UIFloatMenu.Instance.target == this.gameObject) {
                UIFloatMenu.Instance.Hide();
            }
            else {
                UIFloatMenu.Instance.Show();
            }
        }

        // 添加点击菜单项回调事件
        UIFloatMenu.Instance.onSelectionChange = OnSelectionChange;
        // The target and callback are reassigned on each click so the shared menu acts for the
        // last clicked row.
        UIFloatMenu.Instance.target = this.gameObject;
        // Enables add-friend only for other players who are not yet friends.
        UIFloatMenu.Instance.EnableItem("加为好友", m_iUserId != PlayerInfo.m_dwGameID && !SocialData.IsFriend(m_iUserId));
    }

    // 点击浮动菜单项回调事件 item：菜单项
    private void OnSelectionChange(string item)
    {
        switch (item) {
            case "查看":
                this.CheckPlayeInfo();
                break;
            case "加为好友":
                SocialData.SendAddFriend(m_iUserId, m_lbNickName.text);
                break;
        }
    }
}
