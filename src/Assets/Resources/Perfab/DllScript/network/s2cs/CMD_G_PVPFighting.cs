/*
 * Two user IDs, a list index and a diamond amount, 16 bytes in order.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PVPFighting
{
    public uint dwUserID;
    public uint dwDstUserID;
    public int iIndex; //列表下标
    public int iDiamond; //钻石
};
