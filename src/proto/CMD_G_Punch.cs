using System;

using System.Runtime.InteropServices;

//! 装备打造请求
//! MID_G_PunchEquip_Exec
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PunchEquip
{
	public UInt32 dwUserID;	//! 玩家ID
	public Int32 index;   //装备编号
}

//! 装备打造成功
//! MID_G_PunchEqup_Suc
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PunchEquipSuc
{
	public UInt32 dwUserID;	//! 玩家ID
	public UInt32 key; 		//! 背包叉叉
	public Int32 nSlot; 		//! 背包位置
}

//! 装备打造失败
//! MID_G_PunchEquip_fail
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PunchEquipFail
{
	public UInt32 dwUserID;	//! 玩家ID
	/// <summary>
	/// The enum failure code follows the user ID; the enum's underlying type sets its width on the
	/// wire.
	/// </summary>
	public ENUM_PunchEquipFail enFail;
}
