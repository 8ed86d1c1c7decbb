/*
 * Four 4-byte fields, 16 bytes: dwUserID, iBID, iIDX, iItemID.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_Enchant
{
    public uint dwUserID;
    public int iBID;
    public int iIDX;
    public int iItemID;
}
