/*
 * Four 4-byte fields, 16 bytes: dwUserID, iType, iSlotFrom, iSlotTo.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EquipElm
{
    public uint dwUserID;
    public int iType;
    public int iSlotFrom;
    public int iSlotTo;
}
