using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// 收到的一条网络消息: 主消息号, 子消息号, 数据长度, 数据.
/// 由 CCSocket.GetNetMes 取出, 交给 PlatformServer / HandleGameNetMessage 分发.
/// </summary>
public struct CMD_Net_Mes
{
	/// 主消息号
	public uint dwMainID;
	/// 子消息号
	public uint dwSubID;
	/// 数据长度(字节)
	public uint dwDataSize;
	/// 数据(长度为 dwDataSize, 没有数据时为空数组)
	public byte[] byteData;

	public CMD_Net_Mes(uint mainID, uint subID, byte[] data)
	{
		dwMainID = mainID;
		dwSubID = subID;
		byteData = (data == null) ? new byte[0] : data;
		dwDataSize = (uint)byteData.Length;
	}
}
