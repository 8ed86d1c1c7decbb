/*
 * Carries a failed item use: the user and the failure reason.
 */
using System.Runtime.InteropServices;

/// 使用物品失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_UseItemFail
{
    public uint dwUserID;
    public ENUM_UseItemFail enFail;
}
