using System;
using System.Runtime.InteropServices;

//! 排名状态
//! GRC_RANK_SATUS
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RankingListStatus
{
	/// <summary>
	/// An enum as the first field; its underlying type fixes the offset of every field after it.
	/// </summary>
	public ENUM_RANKING_LIST_TYPE iType;	//! 排名榜类型
	public Int32 iRankingCur;		//! 排名
	public Int32 iRankingChange;	//! 升降
	public Int32 iRewardStaus;		//!发放状态
}

//! 请求领取奖励
//! MID_G_RANK_SALARY_REQUEST
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RankSalaryReq
{
	public UInt32 dwUserID;//! 玩家ID
}

//! 领取成功
//! MID_G_RANK_SALARY
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RankSalary
{
	public UInt32 dwUserID;//! 玩家ID
	public Int32 iGold;//! 金币
	public Int32 iFood;//! 食物
}

//! 领取失败
//! MID_G_RANK_SALARY_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RankSalaryFail
{
	public UInt32 dwUserID;//! 玩家ID
	public ENUM_RankSalaryFail enFail;//! 失败原因
}
