/*
 * Messages for a diamond refresh request and its result: eight challenger entries, two chest
 * status bytes and the time since the last refresh.
 */
using System;
using System.Runtime.InteropServices;

//! 请求刷新
//! MID_G_REFRESH_EXEC
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_Refresh
{
	public UInt32 dwUserID;			//! 玩家ID
	public Int32 iDiamond;				//! 钻石
}

//! 刷新信息
//! MID_G_REFRESH_INFO
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_Refresh_Info
{
	public UInt32 dwUserID;			//! 玩家ID
	/// <summary>
	/// SizeConst 8 sets how many PVPUserInfo entries are laid out inline, so it fixes the struct's
	/// byte size.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public PVPUserInfo[] ChallengUserInfo;			//! 数组[Constants.MAX_CHALLENGE_COUNT]
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
	public byte[] cbChestStatus;					//! 宝箱状态
	public Int32 iRefreshTime;			//! 上次刷新时间距离当前时间的差
};
