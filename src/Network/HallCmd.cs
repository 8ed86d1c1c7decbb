using UnityEngine;

/// <summary>
/// 第三方 SDK 登录请求的子消息号(主消息号 SocketMes.HALL). 数值自定(代码里没有):
/// 服务器的返回号为请求号 + 1, 正是 PlatformServer 交给 SdkControl.OnLoginReturn 的 71, 73, 76, 81, 83, 91, 93, 95, 97.
/// </summary>
public enum HallCmd
{
	HALL_91LOGIN = 70,			// -> 71 CMD_PS_DJReturn
	HALL_91HELPLOGIN = 72,		// -> 73 CMD_PS_91Return
	HALL_MILOGIN = 75,			// -> 76 CMD_PS_XMReturn
	HALL_QHLOGIN = 80,			// -> 81 CMD_PS_QHReturn
	HALL_DANGLELOGIN = 82,		// -> 83 CMD_PS_DangLeReturn
	HALL_COOGUOLOGIN = 90,		// -> 91 CMD_PS_CooGuoReturn
	HALL_PIPAWLOGIN = 92,		// -> 93 CMD_PS_PiPaWReturn
	HALL_IFENGLOGIN = 94,		// -> 95 CMD_PS_IFengReturn
	HALL_SDKLOGIN = 96,			// -> 97 CMD_PS_sdkReturn
}
