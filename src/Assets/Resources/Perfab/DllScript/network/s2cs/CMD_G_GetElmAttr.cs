/*
 * User ID, an int key, two float attributes and a grade, 20 bytes in order.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_GetElmAttr//获取灵印属性
{
    public uint dwUserID;
    public int key;
    /// <summary>
    /// Marshaling into native memory needs exactly two floats here.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public   float[] attrs;
    public int iGrade; // 灵印星级 3 4 5星    
    
};
