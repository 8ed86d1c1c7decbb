/*
 * User ID and the failure code as a plain int, 8 bytes.
 */
using System.Runtime.InteropServices;

/// 寻找龙珠失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_DragonBallFindFail
{
    public uint dwUserID;
    ///ENUM_DragonBallFial
    public int enFail;
}
