/*
 * User ID and the number of times to add, 8 bytes.
 */
using System.Runtime.InteropServices;

/// 增加泄愤次数
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_AddSpiteTimes
{
    public uint dwUserID;
    public int iAddTimes;
}
