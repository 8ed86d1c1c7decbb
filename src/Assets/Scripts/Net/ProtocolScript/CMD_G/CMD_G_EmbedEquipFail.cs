/*
 * dwUserID followed by an ENUM_EmbedEquipFail code, in sequential order.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EmbedEquipFail
{
    public uint dwUserID;
    public ENUM_EmbedEquipFail enFail;
}
