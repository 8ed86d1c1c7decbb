using System.Runtime.InteropServices;

/// 活动状态更新
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ActiveEventRewardUpdate
{
    ///活动编号
    public int iActiveID;
    ///活动状态 0=未完成 1=可领取 2=已领取
    public int iActiveStatus;
    ///活动数量(次数/天数)
    public int iActiveQuanity;
    ///时间状态
    public int iTimeStatus;
    ///剩余时间(秒)
    public int iTime;
}
