/*
 * Names the requesting user and the player being viewed.
 */
using System.Runtime.InteropServices;

/// 查看玩家
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ViewUser
{
    public uint dwUserID;
    ///被查看的玩家
    public uint dwDstUserID;
}
