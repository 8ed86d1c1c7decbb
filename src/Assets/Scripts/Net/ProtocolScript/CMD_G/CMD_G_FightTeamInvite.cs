/*
 * Internal struct CMD_G_FightTeamInvit; dwFTID comes before dwUserID here.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_G_FightTeamInvit
{
    public uint dwFTID;
    public uint dwUserID;
}
