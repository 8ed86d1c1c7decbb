/*
 * Two unsigned IDs, the user's and the other player's, 8 bytes.
 */
using System.Runtime.InteropServices;

/// 对另一玩家的操作
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ANOTHER_ARG
{
    public uint dwUserID;
    ///另一玩家
    public uint dwAnotherID;
}
