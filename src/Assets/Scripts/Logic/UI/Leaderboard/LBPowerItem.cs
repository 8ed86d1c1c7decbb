/*
 * Fills a power-ranking row and lets the player view or befriend the listed player through a
 * shared pop-up menu. SetData keeps the user ID and writes colour-tagged values into the assigned
 * labels, passing only the class name through UILabelEx.Get. OnClick makes the single UIFloatMenu
 * instance target this row and routes its selections to OnSelectionChange. From there,
 * CheckPlayeInfo sends a view-user request, or SocialData sends a friend request. SetData must run
 * first, because clicks act on the stored m_iUserId.
 */
using System;
using UnityEngine;

public class LBPowerItem : MonoBehaviour
{
    private uint m_iUserId;

    public UISprite m_SpBadge      = null;
    public ArtDigits m_adRank      = null;
    public UILabel m_lbNickName = null;
    public UILabel m_lbLevel    = null;
    public UILabel m_lbClass    = null;
    public UILabel m_lbPower    = null;
    public UILabel m_lbTeamName = null;

    public void SetData(uint iUserId, int iRank, string szNickName, int iLevel, int iClass, int iPower, string szTeamName)
    {
        // The position is zero-based on input. For example, 1 becomes 2 and shows "win_2", while 7
        // becomes 8 and hides the badge.
        ++iRank;
        m_iUserId = iUserId;

        // 排名
        if (null != m_adRank) {
            m_adRank.SetValueEffect(iRank, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
            // The badge changes only when the rank digits are also assigned.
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
        // 昵称
        if (null != m_lbNickName) {
            m_lbNickName.text = "[692a00]" + szNickName + "[-]";
        }
        //等级
        if (null != m_lbLevel) {
            m_lbLevel.text = "[692a00]" + iLevel.ToString() + "[-]";
        }
        // 当前成就称号
        if (null != m_lbClass) {
            G_ClassStatus temp = new G_ClassStatus();
            // Looks up the class by ID. Its trimmed name then goes through UILabelEx.Get before
            // the colour tags are added.
            ScriptInfo.GetClassStatus(iClass, ref temp);
            m_lbClass.text = "[692a00]" + UILabelEx.Get(Converter.RealTrim(ref temp.strName)) + "[-]";
        }
        // 战力
        if (null != m_lbPower) {
            // Power is the highlighted column of this ranking.
            m_lbPower.text = "[ffeeac]" + iPower.ToString() + "[-]";
        }
        //军团
        if (null != m_lbTeamName) {
            m_lbTeamName.text = "[692a00]" + szTeamName + "[-]";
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
        // Sends the requester (the local master) and the target (this row), then closes the menu.
        HandleGameNetMessage.SendNetData(buf, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_VIEW_USER);
        UIFloatMenu.Close();
    }

    private void OnClick()
    {
        // 创建浮动菜单预制件
        if (null == UIFloatMenu.Instance) {
            // The menu is created on the first click inside the atlas callback, using
            // m_lbNickName's font, so that label must be assigned.
            AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", null, (UIAtlas atlas, UISprite sp) => {
                UIFloatMenu.Create(Unit.goTemp, atlas, "win_tangkuang", "bt_lv");
                UIFloatMenu.Instance.Create(m_lbNickName.font, 25, new string[] { "查看", "加为好友" });
            });
        }
        // 设置并显示浮动菜单
        else {
            // A repeat click on the row that owns the open menu hides it. Any other click shows
            // the menu.
            if (UIFloatMenu.Instance.IsOpen && UIFloatMenu.Instance.target == this.gameObject) {
                UIFloatMenu.Instance.Hide();
            }
            else {
                UIFloatMenu.Instance.Show();
            }
        }

        // 添加点击菜单项回调事件
        UIFloatMenu.Instance.onSelectionChange = OnSelectionChange;
        // The menu is one shared instance, so the target and callback are set again on every
        // click.
        UIFloatMenu.Instance.target = this.gameObject;
        // Add-friend is usable only for other players who are not already friends.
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
                // The name is taken from the nickname label that SetData filled.
                SocialData.SendAddFriend(m_iUserId, m_lbNickName.text);
                break;
        }
    }
}
