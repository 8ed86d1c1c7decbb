/*
 * User ID and index, followed by a confirm flag whose width follows the enum's underlying type.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ForgeEquipConfirm
{
    public uint dwUserID;
    public int index;
    // ENUM_ForgeEquipConfirm
    public ENUM_ForgeEquipConfirm confirmFlag;
};
