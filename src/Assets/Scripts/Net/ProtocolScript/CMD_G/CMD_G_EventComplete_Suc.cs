/*
 * Three ints, 12 bytes, with no dwUserID field.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EventComplete_Suc
{
    public int iEventID;
    public int iChestID;
    public int iDiamond;
}
