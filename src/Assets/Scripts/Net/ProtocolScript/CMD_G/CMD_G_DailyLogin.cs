using System.Runtime.InteropServices;

/// 每日签到
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DailyLogin
{
    ///已签到天数
    public int iCurrent;
    ///需签到天数
    public int iFinish;
    ///今日是否已领奖 0=未领 1=已领
    public int bReward;
}
