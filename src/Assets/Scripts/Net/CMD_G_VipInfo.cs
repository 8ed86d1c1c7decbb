using System.Runtime.InteropServices;

/// VIP 信息(SUB_G_VIP_INFO, 续费成功 SUB_G_VIP_RENEWALS_SUC 时也发)
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_VipInfo
{
    public uint dwUserID;
    ///VIP 等级, 0 = 不是 VIP
    public int iVipGrade;
    ///VIP 剩余时间(秒), 终身 VIP 为 0
    public long lLeftTime;
    ///今天可领的 VIP 礼包, 0 = 已领取
    public int iGiftID;
    ///现有钻石
    public int iDiamond;
}
