/*
 * User ID, an error code and a diamond cost as three 4-byte fields.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PVPErrorInfo
{
    public uint dwUserID;
    public int iErrorInfo; //0 成功 其他为具体失败原因
    public int iPayDiamond; //需要花费的钻石
}
