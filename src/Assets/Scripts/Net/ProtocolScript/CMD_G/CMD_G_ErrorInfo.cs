/*
 * Two ints and 257 raw bytes make 265 bytes, which Pack = 4 pads to 268.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ErrorInfo
{
    public int iType;
    public int iID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 257)]
    public byte[] cErrorInfo;
}
