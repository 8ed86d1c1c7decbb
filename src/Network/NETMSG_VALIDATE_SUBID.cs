using UnityEngine;

/// <summary>
/// 验证服务器(主消息号 NETMSG_MAINID.NETMSG_VALIDATE_MAINID)的子消息号. 数值自定(代码里没有).
/// 流程: 选服后连上服务器列表里的地址(Game_Server.cAddr:wPort), 发 VALIDATE;
///   已有领主 -> ENTER_GAME_SUCCESS, 客户端连 GameServer 并发 NETMSG_GAME_SUBID.NETSUB_C2S_ENTER_GAME;
///   没有领主 -> NO_ROLE, 客户端打开创建领主界面, 发 CREATE_ROLE;
///     成功 -> CREATE_ROLE_SUCCESS 后接 ENTER_GAME_SUCCESS; 失败 -> CREATE_ROLE_FAIL.
/// </summary>
public enum NETMSG_VALIDATE_SUBID
{
	/// 客户端 -> 验证, 带平台发来的验证信息 (CMD_V_EnterGame: dwUserID, iSid, highValidate, lowvalidate)
	NETSUB_C2S_VALIDATE = 1,
	/// 服务器 -> 验证失败 (CMD_V_CreateLost, cbCreateLost 为原因)
	NETSUB_S2C_VALIDATE_FAIL = 2,
	/// 服务器 -> 验证通过但还没有领主, 需要创建 (CMD_V_ValidateInfo)
	NETSUB_S2C_VALIDATE_NO_ROLE = 3,
	/// 客户端 -> 创建领主 (CMD_V_CreateRole)
	NETSUB_C2S_CREATE_ROLE = 4,
	/// 服务器 -> 创建领主成功 (CMD_V_CreateRoleSuccess)
	NETSUB_S2C_CREATE_ROLE_SUCCESS = 5,
	/// 服务器 -> 创建领主失败 (CMD_V_CreateRoleFail, cbErrorID 为 CMD_V_CreateRoleFail 的错误号)
	NETSUB_S2C_CREATE_ROLE_FAIL = 6,
	/// 服务器 -> 可以进入游戏, 带游戏服务器地址 (CMD_V_EnterGameSuccess)
	NETSUB_S2C_ENTER_GAME_SUCCESS = 7,
	/// 客户端 -> 离开游戏 (CMD_V_LeaveGame)
	NETSUB_C2S_LEAVE_GAME = 8,
}
