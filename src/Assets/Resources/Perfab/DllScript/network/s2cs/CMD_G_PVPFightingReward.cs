/*
 * User ID, four reward ints and two four-slot int arrays: 20 + 16 + 16 = 52 bytes.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PVPFightingReward
{
    public uint dwUserID;
    public int iGold;
    public int iCurrentExp;
    public int iRankExp;
    public int iPvpPoint;
    /// <summary>
    /// iGoods and iCount each need exactly four elements when marshaled.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] iGoods;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] iCount;
};
