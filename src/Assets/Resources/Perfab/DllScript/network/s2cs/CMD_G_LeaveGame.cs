/*
 * Only a user ID, 4 bytes.
 */
using System.Runtime.InteropServices;
///离开游戏
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_LeaveGame
{
    public uint dwUserID;
}
