using UnityEngine;

/// <summary>
/// 登录相关连接的主消息号(平台服务器, 验证服务器, 游戏服务器的系统消息).
/// 代码里没有这些数值, 这里自定: 1 起依次编号, 避开游戏服务器的 CMD_GAME 主消息号(30001 起).
/// PlatformServer 直接把 NETMSG_PLATFORM_MAINID 当 uint 传给 Send, 所以是常量而不是枚举.
/// </summary>
public class NETMSG_MAINID
{
	/// 平台服务器: 登录, 注册, 快速登录, 改密码, 绑定账号, 第三方 SDK 登录 (NETMSG_PLATFORM_SUBID, HallCmd, EHP_S_LOGIN_SubCmd)
	public const uint NETMSG_PLATFORM_MAINID = 1;
	/// 验证服务器: 验证, 创建领主, 进入游戏 (NETMSG_VALIDATE_SUBID)
	public const uint NETMSG_VALIDATE_MAINID = 2;
	/// 游戏服务器的系统消息 (NETMSG_GAME_SUBID)
	public const uint NETMSG_GAME_FULL = 3;
	/// 重复登录 (NETMSG_GAME_REPEAT_LOGIN_SUBID)
	public const uint NETMSG_GAME_REPEAT_LOGIN = 4;
}
