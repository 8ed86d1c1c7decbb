/*
 * Key, index, ID and count as four 4-byte fields, 16 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ItemData
{
    public uint key;
    public int iIndex;
    public int iID;
    public int iCount;
}
