/*
 * Keeps a rolling in-memory log of chat and tip messages. Each public entry point builds its text
 * and its channel and type codes and passes them to Add. Add appends the message, trims the log to
 * MAX_MESSAGE and writes a debug line. Clear empties the log.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 聊天消息: 系统广播, 战队频道的提示, 给玩家的提示(建筑升级, 获得物品). 消息按频道记下.
/// </summary>
public class ChatMessage
{
	public enum EChannel
	{
		WORLD = 0,		// 世界
		TEAM = 1,		// 战队
		PRIVATE = 2,	// 私聊
		SYSTEM = 3,		// 系统
	}

	public enum EBroadcastType
	{
		DEFAULT_BROADCAST = 0,
		SYSTEM_BROADCAST = 1,
		TURNTABLE_BROADCAST = 3,
	}

	public struct Message
	{
		public int iChannel;
		public int iType;
		public string strText;
		public uint dwUserID;
	}

	public const int MAX_MESSAGE = 100;

	static List<Message> mMessages = new List<Message>();

	static void Add(int channel, int type, string text, uint userID)
	{
		Message m = new Message();
		m.iChannel = channel;
		m.iType = type;
		m.strText = text;
		m.dwUserID = userID;
		mMessages.Add(m);
		// The oldest message is removed first: adding the 101st message removes index 0, so at
		// most 100 are kept.
		if (mMessages.Count > MAX_MESSAGE)
			mMessages.RemoveAt(0);
		Debug.Log("Chat[" + (EChannel)channel + "]: " + text);
	}

	/// 系统广播
	public static void BroadSystemMsg(string text, int type, int channel)
	{
		Add(channel, type, text, 0);
	}

	/// 战队频道: 某成员的消息(如上线/下线)
	public static void SetStringToTeam(string name, uint userID, string text, bool bSystem)
	{
		// Team messages flagged as system get SYSTEM_BROADCAST, and all others get
		// DEFAULT_BROADCAST. The member name is wrapped in a colour tag ahead of the localized
		// text.
		Add((int)EChannel.TEAM, bSystem ? (int)EBroadcastType.SYSTEM_BROADCAST : (int)EBroadcastType.DEFAULT_BROADCAST,
			"[00FF00]" + name + "[-]" + UILabelEx.Get(text), userID);
	}

	/// 建筑升级的提示
	public static void UserTipsBuildingUpgrade(byte[] data)
	{
		Add((int)EChannel.SYSTEM, (int)EBroadcastType.SYSTEM_BROADCAST, UILabelEx.Get("建筑升级完成"), 0);
	}

	/// 获得物品的提示
	public static void UserTipsItemReceive(int iItemID, int iCount)
	{
		Add((int)EChannel.SYSTEM, (int)EBroadcastType.SYSTEM_BROADCAST, UILabelEx.Format("获得物品{0} x{1}", iItemID, iCount), 0);
	}

	public static void Clear()
	{
		mMessages.Clear();
	}
}
