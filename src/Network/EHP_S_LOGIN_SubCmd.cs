using UnityEngine;

/// <summary>
/// 第三方 SDK 登录请求的子消息号(主消息号 EPHP_GS.PHP_GS_LOGIN). 数值自定(代码里没有):
/// 服务器的返回号为请求号 + 1, 在 PlatformServer 交给 SdkControl.OnLoginReturn 的 99..107 之中.
/// </summary>
public enum EHP_S_LOGIN_SubCmd
{
	PHP_S_LOGIN_SubCmd_PlatFormLPUC = 98,		// -> 99 CMD_PS_UCReturn
	PHP_S_LOGIN_SubCmd_PlatFormLPWDJ = 100,		// -> 101 CMD_PS_WDJReturn
	PHP_S_LOGIN_SubCmd_PlatFormLPWeiXun = 102,	// -> 103 CMD_PS_WeiXunReturn
	PHP_S_LOGIN_SubCmd_PlatForm5GWAN = 104,		// -> 105 CMD_PS_5GWanReturn
	PHP_S_LOGIN_SubCmd_PlatFormLPAiBei = 106,	// -> 107 CMD_PS_AiBeiReturn
}
