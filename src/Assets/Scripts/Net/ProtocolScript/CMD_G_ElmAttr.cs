/*
 * Three ints, then two inline floats, 20 bytes; attrs should hold exactly two.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ElmAttr
{
    public int key;
    public int iLevel;
    public int iExp;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
    public float[] attrs;
}
