/*
 * Reports a successful cooldown clear, with the cooldown type and the diamonds left.
 */
using System.Runtime.InteropServices;

/// 消除冷却成功
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ClearCDSuc
{
    public uint dwUserID;
    ///冷却类型
    public int iType;
    ///剩下的钻石
    public int iDiamond;
}
