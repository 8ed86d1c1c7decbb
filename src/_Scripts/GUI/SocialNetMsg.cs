/*
 * Routes friend messages. Start registers a handler for each main/sub command pair, and
 * HandleNetMsg looks up the pair and calls its handler. Enter-game lists and the push list replace
 * whole SocialData maps, while friend events add or remove one player. Every handler except the
 * three-way Tip then refreshes the open window if it is a SocialWnd. Not-found and limit replies
 * only show a toast.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 好友消息: 进入游戏时的好友/好友请求/黑名单, 之后好友事件的回复(请求, 同意, 拒绝, 删除, 推荐), 记到 SocialData 并刷新打开着的社交窗口.
/// </summary>
public class SocialNetMsg : GameMsgHandler
{
    delegate void ReceiveMsg(CMD_Net_Mes nm);
    /// <summary>
    /// The key puts the main ID in the high 32 bits and the sub ID in the low bits. Example: main
    /// 3, sub 5 gives 3*4294967296 + 5 = 12884901893.
    /// </summary>
    Dictionary<long, ReceiveMsg> mParser = new Dictionary<long, ReceiveMsg>();

    void Start()
    {
        Regist(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_FRIEND_INFO, FriendInfo);
        Regist(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_FRIEND_REQ, FriendRequestInfo);
        Regist(CMD_GAME.MAIN_G_ENTER_ENV, CMD_GAME.SUB_G_FRIEND_BLACKNAME, BlackListInfo);

        Regist(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_REQUEST_S, RequestToMe);
        Regist(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_ACCEPT_S, Accepted);
        Regist(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_REJECT_S, Rejected);
        Regist(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_DELETE_S, Deleted);
        Regist(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_BLACK, Blacked);
        Regist(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_BLACK_DELETE, BlackDeleted);
        Regist(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_PUSH, Pushed);
        Regist(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_NO_FOUND, Tip);
        Regist(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_LIMIT, Tip);
        Regist(CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_BLACK_LIMIT, Tip);
    }

    void Regist(CMD_GAME main, CMD_GAME sub, ReceiveMsg parser)
    {
        RegisterNetEvent(main, sub);
        // The indexer overwrites, so registering the same pair again replaces the earlier handler.
        mParser[((long)main << 32) + (long)sub] = parser;
    }

    public override void HandleNetMsg(CMD_Net_Mes netData)
    {
        ReceiveMsg parser;
        // Messages with no registered pair are silently dropped.
        if (mParser.TryGetValue(((long)netData.dwMainID << 32) + (long)netData.dwSubID, out parser))
            parser(netData);
    }

    void OnDestroy()
    {
        // Stops network events reaching this handler once it is destroyed.
        UnregisterNetEventSelf();
    }

    // 进入游戏: 好友
    void FriendInfo(CMD_Net_Mes nm)
    {
        // Cleared first so the map holds exactly the server's list; a repeated ID keeps its last
        // record.
        SocialData.mFriends.Clear();
        foreach (CMD_G_FriendData fd in Converter.Bytes2Structs<CMD_G_FriendData>(nm.byteData, 0))
            SocialData.mFriends[fd.dwF_UID] = fd;
    }

    // 进入游戏: 请求加我为好友的
    void FriendRequestInfo(CMD_Net_Mes nm)
    {
        SocialData.mFriendsRequest.Clear();
        // Requests are keyed by the requester's dwUserID, which WndSocial shows as the row's
        // player ID.
        foreach (CMD_G_Friend_ARG arg in Converter.Bytes2Structs<CMD_G_Friend_ARG>(nm.byteData, 0))
            SocialData.mFriendsRequest[arg.dwUserID] = arg;
    }

    // 进入游戏: 黑名单
    void BlackListInfo(CMD_Net_Mes nm)
    {
        SocialData.mBlackList.Clear();
        foreach (CMD_G_FriendData fd in Converter.Bytes2Structs<CMD_G_FriendData>(nm.byteData, 0))
            SocialData.mBlackList[fd.dwF_UID] = fd;
    }

    // 有人请求加我为好友
    void RequestToMe(CMD_Net_Mes nm)
    {
        CMD_G_Friend_ARG arg = Converter.Bytes2Struct<CMD_G_Friend_ARG>(nm.byteData);
        // A repeated request from the same player replaces the stored one but still shows a toast.
        SocialData.mFriendsRequest[arg.dwUserID] = arg;
        Toast.Show(UILabelEx.Format("{0}请求加你为好友", arg.cF_NickName));
        Refresh();
    }

    // 成为好友(我同意了请求, 或对方同意了我的请求)
    void Accepted(CMD_Net_Mes nm)
    {
        CMD_G_FriendData fd = Converter.Bytes2Struct<CMD_G_FriendData>(nm.byteData);
        // The new friend is removed from the pending request and pushed maps, so they appear only
        // in the friend list.
        SocialData.mFriendsRequest.Remove(fd.dwF_UID);
        SocialData.mFriendsPush.Remove(fd.dwF_UID);
        SocialData.mFriends[fd.dwF_UID] = fd;
        Toast.Show(UILabelEx.Format("{0}成为你的好友", fd.cF_NickName));
        Refresh();
    }

    // 请求被拒绝(或我拒绝了请求)
    void Rejected(CMD_Net_Mes nm)
    {
        CMD_G_Friend_ARG arg = Converter.Bytes2Struct<CMD_G_Friend_ARG>(nm.byteData);
        SocialData.mFriendsRequest.Remove(arg.dwF_UID);
        Refresh();
    }

    void Deleted(CMD_Net_Mes nm)
    {
        CMD_G_Friend_ARG arg = Converter.Bytes2Struct<CMD_G_Friend_ARG>(nm.byteData);
        SocialData.mFriends.Remove(arg.dwF_UID);
        Refresh();
    }

    void Blacked(CMD_Net_Mes nm)
    {
        CMD_G_FriendData fd = Converter.Bytes2Struct<CMD_G_FriendData>(nm.byteData);
        // The player is dropped from friends before being blacklisted, so this message never
        // leaves them in both maps.
        SocialData.mFriends.Remove(fd.dwF_UID);
        SocialData.mBlackList[fd.dwF_UID] = fd;
        Refresh();
    }

    void BlackDeleted(CMD_Net_Mes nm)
    {
        CMD_G_Friend_ARG arg = Converter.Bytes2Struct<CMD_G_Friend_ARG>(nm.byteData);
        SocialData.mBlackList.Remove(arg.dwF_UID);
        Refresh();
    }

    // 推荐的好友
    void Pushed(CMD_Net_Mes nm)
    {
        // Each push message replaces the whole recommended list.
        SocialData.mFriendsPush.Clear();
        foreach (CMD_G_FriendData fd in Converter.Bytes2Structs<CMD_G_FriendData>(nm.byteData, 0))
            SocialData.mFriendsPush[fd.dwF_UID] = fd;
        Refresh();
    }

    void Tip(CMD_Net_Mes nm)
    {
        // One handler serves three sub-IDs and tells them apart by dwSubID.
        switch ((CMD_GAME)nm.dwSubID)
        {
            case CMD_GAME.SUB_G_FRIEND_NO_FOUND: Toast.Show(UILabelEx.Get("玩家不存在")); break;
            case CMD_GAME.SUB_G_FRIEND_LIMIT: Toast.Show(UILabelEx.Get("好友人数已满")); break;
            case CMD_GAME.SUB_G_FRIEND_BLACK_LIMIT: Toast.Show(UILabelEx.Get("黑名单人数已满")); break;
        }
    }

    // 刷新打开着的社交窗口
    static void Refresh()
    {
        // Does nothing unless the current WndBase.wnd is a SocialWnd.
        WndBase.UpdateDisplay<SocialWnd>(null);
    }
}
