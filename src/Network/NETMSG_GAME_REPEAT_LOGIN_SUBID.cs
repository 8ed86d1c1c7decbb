using UnityEngine;

/// <summary>
/// 重复登录(主消息号 NETMSG_MAINID.NETMSG_GAME_REPEAT_LOGIN)的子消息号. 数值自定(代码里没有).
/// </summary>
public enum NETMSG_GAME_REPEAT_LOGIN_SUBID
{
	/// 服务器 -> 账号在别处登录 (无数据)
	NETSUB_S2C_REPEAT_LOGIN = 1,
}
