/*
 * User ID and stamina value, 8 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MasterStamina
{
    public uint dwUserID;
    public int iStamina;
}
