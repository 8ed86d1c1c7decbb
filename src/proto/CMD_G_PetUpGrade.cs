/*
 * Sequential, 4-byte-packed layouts for an upgrade request (player, item ID, count), plus a
 * failure reply and a reply with the new grade and experience.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PetUpGrade
{
	//! 玩家ID
	public uint dwUserID;

	//! 物品ID【就是进化道具】
	public int iItemID;

	//! 数量
	public int iNum;
};

//! 失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PetUpGradeFail
{
	//! 失败信息
	public int iFailInfo;
};

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PetUpGradeReturn
{
	//! 等级
	public int iGrade;
	//! 经验
	public int iExp;		//当前经验
}
