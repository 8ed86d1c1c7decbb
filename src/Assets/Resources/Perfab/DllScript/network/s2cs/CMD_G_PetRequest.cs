/*
 * User ID and pet ID, 8 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PetRequest
{
    public uint dwUserID;
    public int iID;//切换宠物id
}
