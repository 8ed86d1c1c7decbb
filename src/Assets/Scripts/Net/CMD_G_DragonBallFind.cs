/*
 * Carries only the user ID, a single 4-byte field.
 */
using System.Runtime.InteropServices;

/// 寻找龙珠
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DragonBallFind
{
    public uint dwUserID;
}
