/*
 * Shows one plunder-ranking row, handles its pop-up menu, and adds a reward slot when the row's
 * rank earns one. SetData fills the labels, then asks ScriptInfo for the plunder reward at the
 * shown rank. If a reward exists, it creates a LeaderboardItemSlot under the row and hands it the
 * ranking type and this row's user ID through Init. That slot later decides, on click, whether to
 * claim the reward or show a tip. The menu half works as in the other rows: OnClick aims the
 * shared UIFloatMenu at this row, and OnSelectionChange sends a view or friend request for
 * m_iUserId.
 */
using System;
using UnityEngine;

public class LBPlunderItem : MonoBehaviour
{
    private uint m_iUserId;

    public UISprite m_SpBadge      = null;
    public ArtDigits m_adRank      = null;
    public UILabel m_lbNickName = null;
    public UILabel m_lbLevel    = null;
    public UILabel m_lbClass    = null;
    public UILabel m_lbPlunder  = null;
    public UILabel m_lbTeamName = null;

    // 排名	成员	等级	职业	掠夺值	军团
    public void SetData(uint iUserId, int iRank, string szNickName, int iLevel, int iClass, int iPlunderNum, string szTeamName)
    {
        // The rank is zero-based on input. For example, 0 becomes 1 and shows "win_1", while 4
        // becomes 5 and hides the badge. The reward lookup below uses this 1-based value.
        ++iRank;
        m_iUserId = iUserId;

        // 排名
        if (null != m_adRank) {
            m_adRank.SetValueEffect(iRank, ArtDigits.EAlign.Middle, ArtDigits.EEffect.None);
            // The badge is only updated if the rank digits are assigned too.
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
            ScriptInfo.GetClassStatus(iClass, ref temp);
            m_lbClass.text = "[692a00]" + Converter.RealTrim(ref temp.strName) + "[-]";
        }

        // 掠夺值
        if (null != m_lbPlunder) {
            // The plunder value is the column drawn in the highlight colour.
            m_lbPlunder.text = "[ffeeac]" + iPlunderNum.ToString() + "[-]";
        }

        //军团
        if (null != m_lbTeamName) {
            m_lbTeamName.text = "[692a00]" + szTeamName + "[-]";
        }

        // 每一项关联一个奖励
        G_TopReward toprewards = new G_TopReward();
        // A positive return means a reward is configured for this rank in the plunder list. Each
        // call that finds one creates another slot under this row.
        if (ScriptInfo.G_GetTopReward((int)ENUM_RANKING_LIST_TYPE.PLUNDER, iRank, ref toprewards) > 0) {
            G_ItemBase _ItemBase = new G_ItemBase();
            ScriptInfo.GetItemBase(toprewards.iRewardID, ref _ItemBase);
            // The count of 0 makes LeaderboardItemSlot.Create hide the slot's Count child. The
            // slot's position and scale are fixed in the callback once it exists.
            LeaderboardItemSlot.Create(this.gameObject, 0, toprewards.iRewardID, 0, (MSlot slot) => {
                LeaderboardItemSlot itemslot = slot.GetComponent<LeaderboardItemSlot>();
                // Init must run before the slot is clicked, because its OnClick compares the
                // stored user ID with the local master's ID.
                itemslot.Init((int)ENUM_RANKING_LIST_TYPE.PLUNDER, m_iUserId);
                slot.transform.localPosition = new Vector3(296, -1, -5);
                slot.transform.localScale = new Vector3(0.65f, 0.6f, 1.0f);
                // Reads entry 6 of the master's ranking-list data as the player's ranking status.
                CMD_G_RankingListStatus value = (CMD_G_RankingListStatus)PlayerData.MyData[(int)MASTER_DATA.RANKING_LIST, 6];
                // The icon sprite is swapped only on the local player's own row, when the status
                // is for the plunder list and iRewardStaus is 1.
                if (m_iUserId == TownMain.GetMasterInfo().dwUserID && value.iType == ENUM_RANKING_LIST_TYPE.PLUNDER && value.iRewardStaus == 1 && itemslot != null) {
                    Item item = itemslot.gameObject.GetComponentInChildren<Item>();
                    // Replaces the sprite only if the item has an "Icon" child.
                    Transform IsClicked = item.gameObject.transform.FindChild("Icon");
                    if (IsClicked != null) {
                        IsClicked.GetComponent<UISprite>().spriteName = "gd_436";
                    }
                }
            });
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
        HandleGameNetMessage.SendNetData(buf, CMD_GAME.MAIN_G_TOP_ENV, CMD_GAME.SUB_G_TOP_VIEW_USER);
        // Closes the shared menu after the view request for this row's user is sent.
        UIFloatMenu.Close();
    }

    private void OnClick()
    {
        // 创建浮动菜单预制件
        if (null == UIFloatMenu.Instance) {
            // The first click builds the menu in the atlas-load callback, using the nickname
            // label's font at size 25.
            AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", null, (UIAtlas atlas, UISprite sp) => {
                UIFloatMenu.Create(Unit.goTemp, atlas, "win_tangkuang", "bt_lv");
                UIFloatMenu.Instance.Create(m_lbNickName.font, 25, new string[] { "查看", "加为好友" });
            });
        }
        // 设置并显示浮动菜单
        else {
            // Clicking the same row while its menu is open hides it. Otherwise the menu is shown.
            if (UIFloatMenu.Instance.IsOpen && UIFloatMenu.Instance.target == this.gameObject) {
                UIFloatMenu.Instance.Hide();
            }
            else {
                UIFloatMenu.Instance.Show();
            }
        }

        // 添加点击菜单项回调事件
        UIFloatMenu.Instance.onSelectionChange = OnSelectionChange;
        // Reassigned each click since all rows share one menu, so the last clicked row receives
        // the selection.
        UIFloatMenu.Instance.target = this.gameObject;
        // Add-friend is enabled only for players other than the local one who are not friends yet.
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
                // Reads the name from m_lbNickName, which must be assigned.
                SocialData.SendAddFriend(m_iUserId, m_lbNickName.text);
                break;
        }
    }
}
