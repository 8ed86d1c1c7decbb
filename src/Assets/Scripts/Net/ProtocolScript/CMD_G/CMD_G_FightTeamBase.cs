/*
 * Fixed layout of a team record in which three ByValTStr text fields of 32, 256 and 32 characters
 * sit inline between the numeric fields, so their widths shift every later offset. For example,
 * cBossName ends at byte 327, so iFightingPower starts at 328. dwElite is an inline array that
 * should hold exactly three uints. Every numeric field is 4 bytes, so Pack = 4 adds no padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeamBase
{
    ///团ID
    public uint dwFTID;
    ///团名称
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cFightTeamName;
    ///描述
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cDescription;
    ///团魂UID，即团长UID
    public uint dwBossUID;
    ///团长名称
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cBossName;
    ///团战力
    public int iFightingPower;
    ///本月精英榜排名
    public int iTop;
    ///上月精英榜排名
    public int iPrevTop;
    ///团的财产	前端显示图标，向量加一起不大于100
    public int iResource;
    ///玩家的头像	当前版本为团长的icon
    public int iIcon;
    ///精英加入ID数组
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public uint[] dwElite;
    ///总量
    public int iResCount;
    ///军团等级
    public int iGrade;
    ///军团已经消耗道具多少个
    public int iItemCount;
    ///当前召唤到哪个Boss了;
    public int iSummonCount;
    ///当前军团boss到第几层了;
    public int iBossMaxIndex;
    ///当前军团限时boss到第几层了;
    public int iTimeBossMaxIndex;
    ///当前军团人数;
    public int nMember;
}
