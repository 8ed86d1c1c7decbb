/*
 * Pairs an int event ID with a failure enum; the enum's underlying type sets how wide the second
 * field is.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_Fight_Fail
{
    public int iEventID;
    public ENUM_CompleteEventFail enFail;
}
