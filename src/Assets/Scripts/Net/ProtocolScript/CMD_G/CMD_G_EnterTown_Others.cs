/*
 * Two uints, dwUserID then dwFUserID, 8 bytes with Pack = 4.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EnterTown_Others
{
    public uint dwUserID;
    public uint dwFUserID;
}
