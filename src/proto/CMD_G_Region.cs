using System;
using System.Runtime.InteropServices;

//! 请求解锁区域
//! MID_G_REGION_UNLOCK_REQUEST
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RegionUnlockRequest
{
	public UInt32 dwUserID;			//! 玩家ID
	public Int32 iRegionID;			//! 区域ID
} 

//! 解锁区域
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RegionUnlock
{
	public UInt32 dwUserID;			//! 玩家ID
	public Int32 iRegionID;			//! 区域ID
	/// <summary>
	/// No codes are listed here; CMD_G_RegionUnlockSuc lists 0 as food and 1 as diamond for a field
	/// of the same name.
	/// </summary>
	public Int32 iReType;				//! 资源类型
}

//! 解锁成功
//! MID_G_REGION_UNLOCK
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RegionUnlockSuc
{
	public UInt32 dwUserID;			//! 玩家ID
	public Int32 iRegionID;			//! 区域ID
	public Int32 iReType;				//! 资源类型【0=food, 1=diamod】
	public Int32 iReNum;				//! 消耗的资源数量
}

//! 解锁失败
//! MID_G_REGION_UNLOCK_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RegionUnlockFail
{
	public UInt32 dwUserID;			//! 玩家ID
	public Int32 iRegionID;			//! 区域ID
	/// <summary>
	/// The enum's underlying type sets this field's width on the wire.
	/// </summary>
	public ENUM_RegionUnlockFail enFail;	//! 失败号
}

//! 资源反馈
//! MID_G_REGION_RES_FEEDBACK
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RegionResourceFeedBack
{
	public UInt32 dwUserID;			//! 玩家ID
	public Int32 iRegionID;			//! 区域ID
	public Int32 iReID1;				//! 前一块的资源ID
	public Int32 iReNum1;				//! 前一块的资源数量
	public Int32 iReID2;				//! 后一块的资源ID
	public Int32 iReNum2;				//! 后一块的资源数量
}
