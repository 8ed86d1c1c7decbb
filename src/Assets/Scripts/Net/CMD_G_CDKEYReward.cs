/*
 * User ID then the code as a 32-byte inline string, 36 bytes.
 */
using System.Runtime.InteropServices;

/// 兑换码领奖
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_CDKEYReward
{
    public uint dwUserID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cCDKEY;
}
