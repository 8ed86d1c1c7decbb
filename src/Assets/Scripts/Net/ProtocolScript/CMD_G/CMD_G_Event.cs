/*
 * dwUserID, iIndex, then an ENUM_EventType field, in that order.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_Event
{
    public uint dwUserID;
    public int iIndex;
    public ENUM_EventType et;
}
