/*
 * Holds only the user ID, a single 4-byte field in sequential layout.
 */
using System.Runtime.InteropServices;

/// 领取每日 VIP 礼包的请求(SUB_G_VIP_GIFT_RECEIVE_REQUEST)
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_VipGiftRequest
{
    public uint dwUserID;
}
