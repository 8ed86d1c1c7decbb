/*
 * Four 4-byte fields, 16 bytes: dwUserID, index, iGemID and iSlot.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EmbedEquip
{
    public uint dwUserID;
    public int index;
    public int iGemID;
    public int iSlot;
}
