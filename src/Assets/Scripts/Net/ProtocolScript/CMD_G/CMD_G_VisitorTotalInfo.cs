/*
 * Holds today's and this week's visit counts, each with a TotalInfo array. Both arrays are
 * marshaled inline as exactly four elements.
 */
using System.Runtime.InteropServices;

/// 来访统计
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_VisitorTotalInfo
{
    public uint dwUserID;
    ///今日来访次数
    public int iDayNum;
    ///本周来访次数
    public int iWeekNum;
    ///今日来访的统计(每条一句话)
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public TotalInfo[] tDayTotal;
    ///本周来访的统计
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public TotalInfo[] wDayTotal;
}
