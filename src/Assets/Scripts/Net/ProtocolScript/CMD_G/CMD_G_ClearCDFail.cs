/*
 * Carries a failed cooldown clear: the user and the failure reason.
 */
using System.Runtime.InteropServices;

/// 消除冷却失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ClearCDFail
{
    public uint dwUserID;
    public ENUM_ClearCDFail enFail;
}
