/*
 * Same 16-byte layout as CMD_G_EquipSkill: dwUserID plus three inline ints.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EquipSkillSuc
{
    public uint dwUserID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public int[] iSkillID;
}
