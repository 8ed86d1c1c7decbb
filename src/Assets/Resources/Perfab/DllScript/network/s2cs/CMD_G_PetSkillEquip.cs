/*
 * User ID, item ID and skill bar slot, 12 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PetSkillEquip
{
    public uint dwUserID;
    public int iItemID;
    public int iSkillBar;
}
