/*
 * Four five-slot arrays: monster IDs, max HP, max MP and EnuipSkillInfo entries.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MonsterInfo
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] iMonsterID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] iMaxHP;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] iMaxMP;
    /// <summary>
    /// The three int arrays take 60 bytes, so this array starts at 60; each array must hold exactly
    /// five elements when marshaled, so indices 0 to 4 are valid in all four.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public EnuipSkillInfo[] iSkillEquip;
}
