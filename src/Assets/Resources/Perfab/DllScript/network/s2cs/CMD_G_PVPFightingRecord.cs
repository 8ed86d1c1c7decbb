/*
 * User ID followed by two five-slot arrays, of PVPFightingInfo and of PVPUserInfo.
 */
using System.Runtime.InteropServices;

// 打开笔记
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PVPFightingRecord
{
    public uint dwUserID;
    /// <summary>
    /// Both arrays must hold exactly five elements when marshaled into native memory.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public PVPFightingInfo[] PVPFightinginfo;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public PVPUserInfo[] UserData;
}
