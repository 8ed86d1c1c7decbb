using System;
using System.Runtime.InteropServices;

//! 请求扫荡奖励
//! MID_G_RAIDS_REWARD
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RaidsReward
{
	public UInt32 dwUserID;			//! 玩家ID
	public Int32 iExperience;			//! 经验
	public Int32 iGold;				//! 金币
	public Int32 iDiamond;				//! 钻石
	public Int32 iPotential;			//! 潜能
	public Int32 iSkillPoint;			//! 技能点
	/// <summary>
	/// iGoods[i] and iGoodsCount[i] describe one item; both arrays must hold exactly 16 entries, 64
	/// bytes each.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public Int32[] iGoods;				//! 物品ID
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
	public Int32[] iGoodsCount;		//! 物品数量
	public Int32 iCurrentTime;			//! 当前扫荡轮数
	/// <summary>
	/// With Pack 4 this Int64 sits at offset 156 with no padding, giving 164 bytes; default packing
	/// would move it to 160.
	/// </summary>
	public Int64 lTime;				//! 下一轮时间
}

//! 请求扫荡信息
//! MID_G_RAIDS_INFO
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RaidsInfo
{
	public UInt32 dwUserID;			//! 玩家ID
	public Int32 iSpeedInfo;			//! 当前加速好的状态
}

//! 请求加速
//! MID_G_RAIDS_SPEED
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RaidsSpeed
{
	public UInt32 dwUserID;			//! 玩家ID
	public Int32 iDiamod;				//! 加速钻石个数
}

//! 请求加速返回钻石数量
//! MID_G_RAIDS_SPEED_DIAMOD
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RaidsSpeedDiamod
{
	public UInt32 dwUserID;			//! 玩家ID
	public Int32 iDiamod;				//! 加速钻石个数
}

//! 扫荡成功
//! MID_G_RAIDS_SUC
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RaidsSuc
{
	public UInt32 dwUserID;					//! 玩家ID
	/// <summary>
	/// Pack 4 places lTime at offset 4, so the struct is 12 bytes rather than 16.
	/// </summary>
	public Int64 lTime;						//! 下一次扫荡时间
}

//! 扫荡失败
//! MID_G_RAID_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RaidsFail
{
	public UInt32 dwUserID;					//! 玩家ID
	public Int32 iFailReason;					//! 失败原因
	public Int64 lTime;					//! 扫荡时间
}

//! 每日扫荡记录
//! MID_G_RAIDS_RECORD
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RaidsRecord
{
	public UInt32 dwUserID;					//! 玩家ID
	public Int32 iWorldID;						//! 世界ID
	public Int32 iSceneID;						//! 场景ID
	public Int32 iDifficulty;					//! 难度
	public Int32 iAllTime;						//! 总轮数
	public Int32 iCurrentTime;					//! 当前轮数
	public Int64 lTime;						//! 结束时间 if < now then ok
}
