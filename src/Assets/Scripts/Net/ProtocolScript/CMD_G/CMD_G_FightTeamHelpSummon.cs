/*
 * Internal struct of two uints, dwUserID then dwFTID, 8 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_G_FightTeamHelpSummon
{
    public uint dwUserID;
    public uint dwFTID;
}
