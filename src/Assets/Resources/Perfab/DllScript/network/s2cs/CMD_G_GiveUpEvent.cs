/*
 * Only a user ID, giving a 4-byte marshalable struct.
 */
using System.Runtime.InteropServices;

///放弃玩法
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_GiveUpEvent
{
    public uint dwUserID;
};
