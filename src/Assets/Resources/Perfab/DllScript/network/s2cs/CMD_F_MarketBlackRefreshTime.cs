/*
 * Fixed sequential layout packed to 4 bytes: a uint user ID, then an int time, 8 bytes in all.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MarketBlackRefreshTime
{
    public uint dwUserID;
    public int iTime;      // 剩余时间, 单位 秒
}
