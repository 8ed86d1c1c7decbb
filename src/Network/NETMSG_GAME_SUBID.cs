using UnityEngine;

/// <summary>
/// 游戏服务器系统消息(主消息号 NETMSG_MAINID.NETMSG_GAME_FULL)的子消息号. 数值自定(代码里没有).
/// </summary>
public enum NETMSG_GAME_SUBID
{
	/// 服务器 -> 数据库异常 (无数据)
	NETSUB_S2C_DB_DEVIANT = 1,
	/// 客户端 -> 进入游戏 (CMD_G_EnterGame); 服务器随后发出进入游戏的数据(CMD_GAME.MAIN_G_ENTER_ENV ...)
	NETSUB_C2S_ENTER_GAME = 2,
}
