/*
 * Three bytes in a fixed array; with no wider field, the layout needs no padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MarkInfo
{
    // BYTE->byte
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public byte[] bLookFighting;
}
