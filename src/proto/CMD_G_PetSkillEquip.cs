using System.Runtime.InteropServices;

//! 技能栏装备
//! MID_G_PetSkillEquip_Exec
public struct CMD_MID_G_PETSKILLEQUIP_EXEC
{
	public uint dwUserID;		//! 玩家ID
	public int iPetChangeID;	//! 还没到宠物ID
	public int iSkillID;		//! 技能ID
	public int iSkillBar;		//! 技能栏索引
}

//! 失败
//! MID_G_PetSkillEquip_Fail
public struct CMD_G_PetSkillEquipFail
{
	/// <summary>
	/// Repeats the four request fields of CMD_MID_G_PETSKILLEQUIP_EXEC in the same order, then adds
	/// the failure code.
	/// </summary>
	public uint dwUserID;		//! 玩家ID
	public int iPetChangeID;	//! 还没到宠物ID
	public int iSkillID;		//! 技能ID
	public int iSkillBar;		//! 技能栏索引
	public int iFailInfo;		//! 失败原因 ENUM_PET_SKILL
}

//! 成功
//! MID_G_PetSkillEquip_Suc
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PetSkillEquipReturn
{
	public int iSkillID;		//! 技能ID
	public int iSkillBar;		//! 技能栏索引
}
