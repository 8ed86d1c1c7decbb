/*
 * User ID and the failure code as a plain int, 8 bytes.
 */
using System.Runtime.InteropServices;

/// 龙珠许愿失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DragonBallWishFail
{
    public uint dwUserID;
    ///ENUM_DragonBallFial
    public int enFail;
}
