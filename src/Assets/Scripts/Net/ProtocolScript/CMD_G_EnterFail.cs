/*
 * A single ENUM_EnterFail field, so the struct is as wide as that enum's underlying type.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EnterFail
{
    public ENUM_EnterFail efReason;
}
