using UnityEngine;

/// <summary>
/// 第三方 SDK 登录(EHP_S_LOGIN_SubCmd)所用的主消息号. 数值自定: 与平台服务器同一个主消息号.
/// </summary>
public enum EPHP_GS
{
	PHP_GS_LOGIN = (int)NETMSG_MAINID.NETMSG_PLATFORM_MAINID,
}
