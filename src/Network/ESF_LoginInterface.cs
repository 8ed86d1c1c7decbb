using UnityEngine;

/// <summary>
/// 第三方 SDK 登录返回的状态(CMD_PS_AiBeiReturn.iState). 数值自定(代码里没有).
/// </summary>
public enum ESF_LoginInterface
{
	SF_LOGIN_SUCCED = 0,
	SF_LOGIN_FAIL = 1,
}
