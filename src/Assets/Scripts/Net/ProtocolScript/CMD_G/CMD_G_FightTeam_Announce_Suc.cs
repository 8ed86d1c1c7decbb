/*
 * Holds only the 256-character text field, so it is 256 bytes with no header fields.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Announce_Suc
{
    ///团	描述
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cAnnounce;
}
