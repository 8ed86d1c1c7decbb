/*
 * Static friend state. The network handler fills these maps, and the social windows read them.
 * SendAddFriend and SendAddBackList both pack the local game ID and a target ID or name into one
 * friend-event message. Destroy empties all four maps.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 好友数据：好友、好友请求、推荐好友，以及加好友/加黑名单的请求
/// </summary>
public static class SocialData
{
    public static XMap<uint, ValueType> mFriends = new XMap<uint, ValueType>();         //好友 CMD_G_FriendData
    public static XMap<uint, ValueType> mFriendsRequest = new XMap<uint, ValueType>();  //请求加我为好友的 CMD_G_Friend_ARG
    public static XMap<uint, object> mFriendsPush = new XMap<uint, object>();           //推荐的好友
    public static XMap<uint, ValueType> mBlackList = new XMap<uint, ValueType>();       //黑名单

    public static bool IsFriend(uint dwUserID)
    {
        return mFriends.ContainsKey(dwUserID);
    }

    /// 加好友：按ID，ID为0时按昵称
    public static void SendAddFriend(uint dwUserID, string strName)
    {
        Send(CMD_GAME.SUB_G_FRIEND_REQUEST, dwUserID, strName);
    }

    /// 加入黑名单：按ID，ID为0时按昵称
    public static void SendAddBackList(uint dwUserID, string strName)
    {
        Send(CMD_GAME.SUB_G_FRIEND_BLACK, dwUserID, strName);
    }

    static void Send(CMD_GAME sub, uint dwUserID, string strName)
    {
        CMD_G_Friend_ARG arg = new CMD_G_Friend_ARG();
        // dwUserID carries the sender and dwF_UID the target. UserList.Send builds the same
        // layout.
        arg.dwUserID = PlayerInfo.m_dwGameID;
        arg.dwF_UID = dwUserID;
        // A null name becomes an empty string before the struct is converted to bytes.
        arg.cF_NickName = strName ?? string.Empty;
        HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(arg), CMD_GAME.MAIN_G_FRIEND_EVENT, sub);
    }

    /// 退出游戏时清空
    public static void Destroy()
    {
        mFriends.Clear();
        mFriendsRequest.Clear();
        mFriendsPush.Clear();
        mBlackList.Clear();
    }
}
