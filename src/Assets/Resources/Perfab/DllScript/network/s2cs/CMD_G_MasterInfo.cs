/*
 * Player record: fixed-size int arrays, scalar stats, a 32-character nickname, five EnuipSkillInfo
 * entries and iPetChange.
 */
using System.Runtime.InteropServices;


[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MasterInfo
{
    /// <summary>
    /// When marshaled into native memory each array must match its SizeConst: 5, 5, 3 and 5 for the
    /// int arrays.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] iHpMax;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] iMpMax;
    public int iMP;
    public int iPosition;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public int[] iSkillID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] iArmyID;             //宠物类型
    public int iGrade;
    public int iOccupation;
    /// <summary>
    /// The fields before this take 88 bytes, so the nickname spans offsets 88 to 119 under Ansi;
    /// the EnuipSkillInfo array follows at 120, and its element size decides where iPetChange
    /// lands.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cNickName;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public EnuipSkillInfo[] iSkillEquip;
    public int iPetChange;
};
