/*
 * User ID, charge tier, then the order number as a fixed 64-byte inline string, 72 bytes.
 */
using System.Runtime.InteropServices;

/// 服务器生成的充值订单(SUB_G_MASTER_CHARGE_ORDER)
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MasterChargeOrder
{
    public uint dwUserID;
    ///充值档次(G_ChargeData.iPID)
    public int iPID;
    ///订单号
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string cOrderNo;
}
