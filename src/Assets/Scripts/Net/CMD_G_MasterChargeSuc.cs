/*
 * User ID, charge tier and diamond total, three 4-byte fields, 12 bytes.
 */
using System.Runtime.InteropServices;

/// 充值到账(SUB_G_MASTER_CHARGE_SUC)
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MasterChargeSuc
{
    public uint dwUserID;
    ///充值档次(G_ChargeData.iPID)
    public int iPID;
    ///到账后的钻石
    public int iDiamond;
}
