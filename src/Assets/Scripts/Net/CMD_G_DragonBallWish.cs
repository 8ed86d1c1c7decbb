/*
 * Carries only the user ID, a single 4-byte field.
 */
using System.Runtime.InteropServices;

/// 集齐七颗龙珠后许愿
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DragonBallWish
{
    public uint dwUserID;
}
