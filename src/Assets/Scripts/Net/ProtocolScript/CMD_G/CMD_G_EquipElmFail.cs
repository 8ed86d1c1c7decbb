/*
 * dwUserID followed by a failure code typed as ENUM_UseItemFail.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EquipElmFail
{
    public uint dwUserID;
    public ENUM_UseItemFail enFail;
}
