/*
 * User ID followed by the rewards marshaled inline as four G_NomalValue elements.
 */
using System.Runtime.InteropServices;

/// 龙珠许愿成功
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DragonBallWishSuc
{
    public uint dwUserID;
    ///获得的奖励
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public G_NomalValue[] normalValue;
}
