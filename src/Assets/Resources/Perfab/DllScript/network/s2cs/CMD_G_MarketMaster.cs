/*
 * User ID, then two currency ints, 12 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MarketMaster
{
    public uint dwUserID;
    public int iGold;         // 主角现在拥有的金币
    public int iDiamond;      // 主角现在拥有的钻石
}
