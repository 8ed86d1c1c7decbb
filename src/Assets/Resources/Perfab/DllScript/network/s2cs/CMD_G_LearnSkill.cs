/*
 * User ID, skill ID and skill-soul value, 12 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_LearnSkill
{
    public uint dwUserID;
    public int iSkillID;
    public int iSkillSoul;
}
