/*
 * Four 4-byte fields; key is a uint here, unlike the int index in CMD_G_EmbedEquip.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EmbedEquipSuc
{
    public uint dwUserID;
    public uint key;
    public int iGemID;
    public int iSlot;
}
