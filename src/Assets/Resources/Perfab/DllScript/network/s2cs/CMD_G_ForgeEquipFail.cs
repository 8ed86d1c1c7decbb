/*
 * User ID followed by a failure enum, laid out in order with 4-byte packing.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ForgeEquipFail
{
    public uint dwUserID;

    /// ENUM_ForgeEquipFail
    public ENUM_ForgeEquipFail enFail;
}
