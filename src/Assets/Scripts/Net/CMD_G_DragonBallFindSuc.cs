/*
 * User ID and found ball ID, then the resources marshaled inline as four G_NomalValue elements.
 */
using System.Runtime.InteropServices;

/// 寻找龙珠成功
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DragonBallFindSuc
{
    public uint dwUserID;
    ///找到的龙珠
    public int iDragonBallID;
    ///消耗/获得的资源
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public G_NomalValue[] normalValue;
}
