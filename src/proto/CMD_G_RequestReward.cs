/*
 * Fixed-layout request naming the player plus the world, scene and difficulty whose challenge
 * reward is wanted.
 */
using System;
using System.Runtime.InteropServices;

//! 请求副本挑战奖励
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_RequestReward
{
	public UInt32 dwUserID;			//! 玩家ID
	public Int32 iWorldID;				//! 世界ID
	public Int32 iSceneID;				//! 场景ID
	public Int32 iDifficulty;			//! 难度
}
