/*
 * Two uints, 8 bytes, laid out back to back.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Dismiss
{
    ///玩家UID
    public uint dwUserID;
    ///团ID
    public uint dwFTID;
}
