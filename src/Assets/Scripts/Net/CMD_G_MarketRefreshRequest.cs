/*
 * Holds only the user ID, a single 4-byte field in sequential layout.
 */
using System.Runtime.InteropServices;

/// 花钻石刷新黑市的请求(SUB_G_MARKET_REFRESH_REQUEST)
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MarketRefreshRequest
{
    public uint dwUserID;
}
