using UnityEngine;

/// <summary>
/// 平台服务器(主消息号 NETMSG_MAINID.NETMSG_PLATFORM_MAINID)的子消息号.
/// 数值自定(代码里没有): 1 起依次编号; 70..113 留给第三方 SDK 登录(HallCmd / EHP_S_LOGIN_SubCmd 的请求与
/// PlatformServer 里写死的返回号 71, 73, 76, 81, 83, 91..113).
/// 名字沿用原样: 有的名字叫 S2C 实为客户端发出的请求(见各条注释).
/// </summary>
public enum NETMSG_PLATFORM_SUBID
{
	/// 客户端 -> 账号登录 (CMD_PS_Login, 账号超过 32 字时 CMD_PS_LoginEx)
	NETSUB_S2C_LOGIN_COMPLETE = 1,
	/// 服务器 -> 登录成功, 数据为 LZF 压缩的 Game_Server[] (CLZF2.DllDecompress)
	NETSUB_S2C_LOGIN_FINISH = 2,
	/// 服务器 -> 登录失败 (CMD_PS_LoginLost, iLoginLost 为 CMD_PS_Private.LL_*)
	NETSUB_S2C_LOGIN_LOST = 3,
	/// 客户端 -> 注册 (CMD_PS_Register)
	NETSUB_S2C_REGISTER = 4,
	/// 服务器 -> 注册成功 (无数据)
	NETSUB_S2C_REGISTER_FINISH = 5,
	/// 服务器 -> 注册失败 (CMD_PS_LoginLost)
	NETSUB_S2C_REGISTER_LOST = 6,
	/// 客户端 -> 快速登录 (CMD_PS_FastLogin)
	NETSUB_S2C_FAST_LONGIN = 7,
	/// 服务器 -> 快速登录资源
	NETSUB_S2C_FAST_SEND_SERVER = 8,
	/// 客户端 -> 修改密码 (CMD_PS_PasswordChangeEx)
	NETSUB_S2C_PASSWORD_CHANGE_EX = 9,
	/// 服务器 -> 修改密码失败 (无数据)
	NETSUB_S2C_PASSWORD_CHANGE_FAIL = 10,
	/// 服务器 -> 修改密码成功 (无数据)
	NETSUB_S2C_PASSWORD_CHANGE_RETURN = 11,
	/// 客户端 -> 绑定账号 (CMD_PS_BindAccount)
	NETSUB_S2C_BIND_ACCOUNT = 12,
	/// 服务器 -> 绑定账号结果 (CMD_PS_ReturnBind)
	NETSUB_S2C_RETURN_BIND_ACCOUNT = 13,
	/// 服务器 -> 验证信息, 登录成功时先于 LOGIN_FINISH 发出 (CMD_PS_Validate)
	NETSUB_C2S_REQUEST_VALIDATE = 14,
	/// 服务器 -> 版本信息
	NETSUB_S2C_SEND_VERSION = 15,
	/// 服务器 -> 游戏公告 (UTF-8 文本)
	NETSUB_S2C_SEND_BROAD = 16,
	/// 服务器 -> 连接超时 / 无服务器列表
	NETSUB_S2C_SOCKET_OUTTIME = 17,
	/// 服务器 -> 服务器维护中
	NETSUB_S2C_SERVER_MAINTAIN = 18,
}
