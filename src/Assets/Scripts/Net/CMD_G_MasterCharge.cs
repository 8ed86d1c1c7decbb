/*
 * User ID and charge tier, two 4-byte fields, 8 bytes in order.
 */
using System.Runtime.InteropServices;

/// 充值下单的请求(SUB_G_MASTER_CHARGE_ORDER): 要充值的档次
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MasterCharge
{
    public uint dwUserID;
    ///充值档次(G_ChargeData.iPID)
    public int iPID;
}
