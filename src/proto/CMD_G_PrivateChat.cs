/*
 * Private chat layout with sender and receiver IDs, 32-character nicknames and a 256-character
 * body, plus a failure reply naming the receiver that was not reached.
 */
using System;
using System.Runtime.InteropServices;

//! 玩家在线广播消息
//! MID_G_GP_CHAT_PRIVATE
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PrivateChat
{
	public UInt32 dwUserID; 		// 数据发送者的唯一标识【对应帐号ID】
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
	public string cUserNickName; // 发送者的用户名
	public UInt32 dwAimID; 		//数据接受者的唯一标识【对应帐号ID】
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
	public string cAimNickName; 			//数据接受者的用户名
	/// <summary>
	/// The body is a fixed 256-character inline buffer, so every chat message marshals to the same
	/// size.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
	public string cChat; // 聊天内容
}

//! 玩家的私聊，若目标不存在，则GATE 返回信息
//! MID_G_GP_CHAT_PRIVATE_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PrivateChatFail
{
	public UInt32 dwAimID;		//数据目标ID【对应帐号ID】
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
	public string cAimNickName;				//接受者的用户名
}
