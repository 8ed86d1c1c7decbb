/*
 * User ID followed by a 25-entry PVPUserInfo array that must be full when marshaled.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PVPRankingInfo
{
    public uint dwUserID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
    public PVPUserInfo[] Ranking;
};
