/*
 * User ID, an index, a forge type stored as a plain int and a two-int lock array, 20 bytes in all.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ForgeEquip
{
    public uint dwUserID;
    //index
    public int index;
    //ENUM_ForgeEquipType
    public int iForgeType;
    /// <summary>
    /// Each slot is 4 bytes wide, and marshaling into native memory needs exactly two elements.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public int[] bLock; // BOOL 锁定属性;//表示属性是否能够锁定，[0]锁定第一条洗练属性，[1]锁定第二条洗练属性
}
