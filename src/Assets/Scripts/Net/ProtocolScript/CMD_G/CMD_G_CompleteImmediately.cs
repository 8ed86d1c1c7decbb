/*
 * Carries only the user ID for an immediate completion.
 */
using System.Runtime.InteropServices;

/// 立即完成
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_CompleteImmediately
{
    public uint dwUserID;
}
