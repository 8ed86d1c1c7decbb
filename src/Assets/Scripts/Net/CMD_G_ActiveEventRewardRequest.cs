/*
 * User ID and activity number, two 4-byte fields, 8 bytes in order.
 */
using System.Runtime.InteropServices;

/// 申请领取活动奖励
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ActiveEventRewardRequest
{
    public uint dwUserID;
    ///活动编号
    public int iActiveID;
}
