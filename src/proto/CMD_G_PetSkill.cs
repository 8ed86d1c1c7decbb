using System;
using System.Runtime.InteropServices;

//! 刷新技能
//! MID_G_PetSkill_Refresh
public struct CMD_G_PetSkillUpGrade
{
	public uint dwUserID;	//! 玩家ID
}

//! 返回
//! MID_G_PetSkill_Refresh_Suc
public struct CMD_G_PetSkillUpGradeReturn
{
	public Int32 iSkillID;		    //! 技能ID
    public Int32 iPetChangeID;      //! 宠物ID
	/// <summary>
	/// iResCount[i] is the amount for the resource type in iResType[i]; both arrays must hold
	/// exactly 4 entries.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public int[] iResType;				//! 资源类型	0=食物 1=钻石 2=金币 3=魂力 4.技能书
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
	public int[] iResCount;				//! 资源数量
}

//! 失败
public struct CMD_G_PetSkillUpGradeFail
{
	public Int32 iFailID;				//! 技能ID
}
