using UnityEngine;

/// <summary>
/// 第三方 SDK 登录所用的主消息号. 数值自定: 与平台服务器同一个主消息号, 返回由 PlatformServer 交给 SdkControl.
/// </summary>
public enum SocketMes
{
	HALL = (int)NETMSG_MAINID.NETMSG_PLATFORM_MAINID,
}
