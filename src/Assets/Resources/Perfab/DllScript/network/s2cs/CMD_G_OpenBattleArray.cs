/*
 * Only a user ID, 4 bytes.
 */
using System.Runtime.InteropServices;

///开启阵型
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_OpenBattleArray
{
    public uint dwUserID;
};
