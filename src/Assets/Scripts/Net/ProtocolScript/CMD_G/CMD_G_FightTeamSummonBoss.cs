/*
 * Internal struct of dwUserID, dwFTID and iBossIndex, 12 bytes with Pack = 4.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_G_FightTeamSummonBoss
{
	public uint dwUserID;
	public uint dwFTID;
	public int iBossIndex;
}
