/*
 * User ID followed by an inheritance failure enum.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_InheritEquipFail
{
    public uint dwUserID;
    public ENUM_InheritEquipFail enFail;
}
