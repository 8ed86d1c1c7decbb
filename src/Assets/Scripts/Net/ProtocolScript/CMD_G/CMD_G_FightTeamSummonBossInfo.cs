/*
 * Internal struct of three 4-byte fields: dwUserID, iBossIndex, iErrorID.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_G_FightTeamSummonBossInfo
{
	public uint dwUserID;
	public int iBossIndex;
	public int iErrorID;
}
