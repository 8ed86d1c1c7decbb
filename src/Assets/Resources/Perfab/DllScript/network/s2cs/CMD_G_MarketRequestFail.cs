/*
 * User ID followed by a market failure enum.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MarketRequestFail
{
    public uint dwUserID;       // 哪个用户
    
    public MARKET_FAIL enFail;
}
