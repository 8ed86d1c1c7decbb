/*
 * Two four-slot int arrays, iResType then iResNum, 32 bytes; each must hold four elements when
 * marshaled.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_GetPresentSuc
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] iResType;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] iResNum;
}
