/*
 * dwUserID then an int iIndex, 8 bytes with Pack = 4.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EnchantReward_Attr
{
    public uint dwUserID;
    public int iIndex;
}
