using UnityEngine;

/// <summary>
/// 其它服务器的主消息号. 数值自定(代码里没有).
/// </summary>
public class NetDefine
{
	/// 客户端异常上报(UpdateReport, 子消息号 151, CMD_PS_ClientFail)
	public const uint VC_CLIENT_SET = 5;
}
