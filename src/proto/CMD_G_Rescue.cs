using System;
using System.Runtime.InteropServices;

//! 返回成功
//! FIGHT_RES_RESCUE_REP
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RescueReturn
{
	public UInt32 dwDstUserID;		//! 他的玩家ID
	/// <summary>
	/// Zero means success here, so do not read this field as a boolean flag.
	/// </summary>
	public Int32 iIsSuc;				//! =0，成功，1=失败
	public Int32 iRescueNum;			//! 成功解救的数
	public Int32 iWomanNum;			//! 解救的女的数
	public Int32 iFarmarNum;			//! 解救的农民数
	public Int32 iGold;				//! 金币
	public Int32 iFreeFarmer;			//! 解救的农民数
	public Int32 iPetId;				//! 救的兽的ID
}

//! 失败号
//! FIGHT_RES_RESCUE_REP_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RescueFail
{
	public Int32 iFail;//! 失败号
}

//! 战斗胜利，圣女【或农民】被解救成功通知对应被抢玩家和攻打方的玩家
//! FIGHT_RES_RESCUE_SUC
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RescueSuc
{
	public UInt32 dwDstUserID;		//! 他的玩家ID 广播消息的是被抢玩家【若制定此值为0则进行广播】，否则广播给dwDstUserID == dwUserID 限定 目标玩家
	public Int32 iGold;				//! 金币
	public Int32 iPetId;//! 救的兽的ID
}
