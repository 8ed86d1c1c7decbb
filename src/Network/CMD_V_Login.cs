/*
 * Both fields are private: GameServer comes first and the server count follows it.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/** 登陆服务器登陆成功返回信息 */
[StructLayout(LayoutKind.Sequential,Pack=4)]
public struct CMD_V_Login
{
	Game_Server GameServer;
	/** 游戏服务器个数 */
	int iGameServerCount;
}
