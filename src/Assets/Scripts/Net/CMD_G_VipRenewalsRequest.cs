using System.Runtime.InteropServices;

/// 开通/续费/升级 VIP 的请求(SUB_G_VIP_RENEWALS_REQUEST)
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_VipRenewalsRequest
{
    public uint dwUserID;
    ///要开通的 VIP 等级
    public int iVipGrade;
    ///用来开通的道具在背包中的位置, 0 = 用钻石
    public int iItemIndex;
    ///1 = 原价续费, 0 = 补差价升级
    public int iNomal;
}
