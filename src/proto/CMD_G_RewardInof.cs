using System;
using System.Runtime.InteropServices;

//! 奖励信息
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RewardInof
{
	/// <summary>
	/// Six 4-byte counters, 24 bytes, with no user ID field.
	/// </summary>
	public Int32 iExperience;			//! 经验
	public Int32 iGold;				//! 金币
	public Int32 iDiamond;				//! 钻石
	public Int32 iPotential;			//! 潜能
	public Int32 iPrestige;			//! 声望
	public Int32 iMobility;			//! 行动力
}
