/*
 * Five 4-byte fields, 20 bytes: the user ID, then the learned skill's state.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_LearnSkillSuc
{
    public uint dwUserID;
    public int iSkillID;    // 已学习的技能ID
    public int iSkillLevel; // 已学习技能的等级
    public int iSkillSoul;  // 总的点技能星灵值
    public int iUsed;       // 使用了多少技能星灵
};
