/*
 * One row in a social list. Create fills the labels from a friend record and decides from the list
 * type which buttons show. Clicks reach ButtonOK or ButtonCancel, which send an accept, reject,
 * delete or blacklist-removal event for the stored player, or an add-friend request through
 * SocialData. Replies come back through SocialNetMsg, which updates the lists.
 */
using UnityEngine;

/// <summary>
/// 社交列表中的一个玩家: 名字, 等级, 战力, 在线; 按列表类型显示按钮并发出请求
/// (好友: 删除, 拉黑; 好友请求: 同意, 拒绝; 推荐好友: 加为好友; 黑名单: 移出).
/// </summary>
public class UserList : MonoBehaviour
{
    public UILabel lbName;
    public UILabel lbGrade;
    public UILabel lbPower;
    public UILabel lbStatus;
    public GameObject btnOK;        // 同意 / 加为好友 / 移出黑名单
    public GameObject btnCancel;    // 拒绝 / 删除好友

    SocialType mType;
    CMD_G_FriendData mData;

    public void Create(SocialType type, CMD_G_FriendData data)
    {
        mType = type;
        mData = data;
        lbName.text = data.cF_NickName;
        // A grade or power of zero or less shows blank, as it does for request rows WndSocial
        // builds without those fields.
        lbGrade.text = data.iF_Grade > 0 ? "LV." + data.iF_Grade : string.Empty;
        lbPower.text = data.iF_FightingPower > 0 ? data.iF_FightingPower.ToString() : string.Empty;
        lbStatus.text = UILabelEx.Get(data.iF_Status != 0 ? "在线" : "离线");

        // OK shows for every type except Friend, and Cancel shows only for Friend and
        // FriendRequest.
        btnOK.SetActive(type != SocialType.Friend);
        btnCancel.SetActive(type == SocialType.Friend || type == SocialType.FriendRequest);
        // Both buttons are hooked even when hidden. The switches below ignore any type with no
        // action for that button.
        GlobalMethod.RegistObjectMessage(btnOK, gameObject, "ButtonOK", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnCancel, gameObject, "ButtonCancel", UIButtonMessage.Trigger.OnClick, true);
    }

    void ButtonOK()
    {
        switch (mType)
        {
            case SocialType.FriendRequest:
                Send(CMD_GAME.SUB_G_FRIEND_ACCEPT);
                break;
            case SocialType.FriendPush:
                // Recommended players are added through SocialData, which sends the target ID with
                // the name alongside.
                SocialData.SendAddFriend(mData.dwF_UID, mData.cF_NickName);
                break;
            case SocialType.BlackList:
                Send(CMD_GAME.SUB_G_FRIEND_BLACK_DELETE);
                break;
        }
    }

    void ButtonCancel()
    {
        switch (mType)
        {
            case SocialType.FriendRequest:
                Send(CMD_GAME.SUB_G_FRIEND_REJECT);
                break;
            case SocialType.Friend:
                Send(CMD_GAME.SUB_G_FRIEND_DELETE);
                break;
        }
    }

    void Send(CMD_GAME sub)
    {
        CMD_G_Friend_ARG arg = new CMD_G_Friend_ARG();
        // Same layout as SocialData.Send: the sender's game ID, then the target ID and name of the
        // stored player.
        arg.dwUserID = PlayerInfo.m_dwGameID;
        arg.dwF_UID = mData.dwF_UID;
        arg.cF_NickName = mData.cF_NickName ?? string.Empty;
        HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(arg), CMD_GAME.MAIN_G_FRIEND_EVENT, sub);
    }
}
