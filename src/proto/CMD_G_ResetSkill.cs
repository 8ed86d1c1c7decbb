using System;

using System.Runtime.InteropServices;

//! 重置技能
//! MID_G_ResetSkill_Exec
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResetSkill
{
	public UInt32 dwUserID;	//! 玩家ID
	public Int32 iSkillID;   //! 技能ID
}

//! 重置技能成功
//! MID_G_ResetSkill_Suc
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResetSkillSuc
{
	public UInt32 dwUserID;	//! 玩家ID
	public Int32 iSkillID; 	//! 技能ID
	public Int32 iSkillSoul;		//! 获取的魂力
}

//! 重置技能失败
//! MID_G_ResetSkill_fail
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ResetSkillFail
{
	public UInt32 dwUserID;	//! 玩家ID
	/// <summary>
	/// Unlike the success message, the failure carries no skill ID, only the user and the failure
	/// code.
	/// </summary>
	public ENUM_ResetSkillFail enFail;
}
