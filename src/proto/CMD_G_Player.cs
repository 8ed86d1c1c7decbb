using System;
using System.Runtime.InteropServices;

//! 玩家的数据记录
//! MID_G_PLAYER_DATA
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PlayerData
{
	public UInt32 dwUserID; //! 玩家ID
	public UInt32 dwPlayerID; //! 玩家的唯一ID
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
	public string cF_NickName; //! 用户名
	public Int32 iF_Occupation; //! 职业
	public Int32 iF_Grade; //! 等级
	public Int32 iF_Status; //! 状态 0=刚创建来建筑，1 =失去城堡建筑，2=没有建筑，则【还没有创建城堡】, 3=正常
	public Int32 iF_FightingPower; //! 接着的战斗力
	/// <summary>
	/// Starts at byte offset 56, after the 32-byte name and four ints, so the whole record is 64
	/// bytes.
	/// </summary>
	public Int64 iLastExitTime;			//! 最后离线的时间
}
