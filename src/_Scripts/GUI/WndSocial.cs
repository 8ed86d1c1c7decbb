/*
 * Social window with friend, blacklist and request tabs. Create opens it through SocialWnd.Create
 * and, once loaded, switches to the requested tab. ShowList rebuilds every row from the matching
 * SocialData map each time, so refreshes from SocialNetMsg show the current map contents. The push
 * button opens another social window, replacing this one. The add button opens WndFindFriend.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 社交窗口: 页签 好友 / 黑名单 / 好友请求, 列出 SocialData 中的玩家(UserList);
/// 推荐好友打开 WndFriendPush, 添加按钮打开 WndFindFriend(按名字加好友或拉黑).
/// </summary>
public class WndSocial : SocialWnd
{
    public const string PATH = "Social/WndSocial";

    public UIPanel Panel;               // 窗口的面板(添加好友的对话框 WndFindFriend 开在它下面)
    public GameObject mUserList;        // 列表
    public GameObject btnFriend;
    public GameObject btnBlackList;
    public GameObject btnRequest;
    public GameObject btnPush;
    public GameObject btnAdd;

    SocialType mType = SocialType.Friend;

    public static void Create(SocialType type)
    {
        // Always replaces the current social window, and switches tabs only after the prefab has
        // loaded.
        SocialWnd.Create(PATH, true, 0, delegate(GameObject go)
        {
            WndSocial w = go.GetComponent<WndSocial>();
            if (w != null)
                w.UpdateDisplay(type);
        });
    }

    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnFriend, gameObject, "ButtonFriend", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnBlackList, gameObject, "ButtonBlackList", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnRequest, gameObject, "ButtonRequest", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnPush, gameObject, "ButtonPush", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnAdd, gameObject, "ButtonAdd", UIButtonMessage.Trigger.OnClick, true);
    }

    protected override IEnumerator InitDisplay()
    {
        ShowList();
        // ShowList runs before the first yield, so the list is built when the coroutine starts.
        yield return 1;
    }

    /// obj 为 SocialType 时换页签, 否则按当前页签重列
    public override void UpdateDisplay(object obj = null)
    {
        if (obj is SocialType)
            mType = (SocialType)obj;
        ShowList();
    }

    void ShowList()
    {
        // Old rows are removed before new ones are built, so repeated refreshes do not stack rows.
        GlobalMethod.DestroyChildren(mUserList.transform);
        List<CMD_G_FriendData> list = new List<CMD_G_FriendData>();
        // Any other type, such as FriendPush, leaves the list empty.
        switch (mType)
        {
            case SocialType.Friend:
                foreach (CMD_G_FriendData fd in SocialData.mFriends.Values)
                    list.Add(fd);
                break;
            case SocialType.BlackList:
                foreach (CMD_G_FriendData fd in SocialData.mBlackList.Values)
                    list.Add(fd);
                break;
            case SocialType.FriendRequest:
                foreach (CMD_G_Friend_ARG arg in SocialData.mFriendsRequest.Values)
                {
                    // The requester's ID goes into dwF_UID so UserList replies target the
                    // requester. Grade, power and status keep their defaults, so those labels show
                    // blank and offline.
                    CMD_G_FriendData fd = new CMD_G_FriendData();
                    fd.dwF_UID = arg.dwUserID;
                    fd.cF_NickName = arg.cF_NickName;
                    list.Add(fd);
                }
                break;
        }
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = AssetBundleLoader.AddChild("DynamicPrefabs/Social/UserList", mUserList);
            go.name = list[i].dwF_UID.ToString();
            // Rows stack downward 48 units apart, and each is named by player ID.
            go.transform.localPosition = new Vector3(0, -i * 48, 0);
            go.GetComponent<UserList>().Create(mType, list[i]);
        }
    }

    void ButtonFriend()
    {
        UpdateDisplay(SocialType.Friend);
    }

    void ButtonBlackList()
    {
        UpdateDisplay(SocialType.BlackList);
    }

    void ButtonRequest()
    {
        UpdateDisplay(SocialType.FriendRequest);
    }

    void ButtonPush()
    {
        // Uses the default bReplace, so this window closes and the push window becomes current.
        SocialWnd.Create("Social/WndFriendPush");
    }

    void ButtonAdd()
    {
        // The blacklist tab opens the dialog in blacklist mode; every other tab opens it in friend
        // mode.
        WndFindFriend.Show(mType == SocialType.BlackList ? SocialType.BlackList : SocialType.Friend);
    }
}
