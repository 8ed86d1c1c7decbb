/*
 * User ID and list index, 8 bytes.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PVPLookFighting
{
    public uint dwUserID;
    public int iIndex; //列表下标
};
