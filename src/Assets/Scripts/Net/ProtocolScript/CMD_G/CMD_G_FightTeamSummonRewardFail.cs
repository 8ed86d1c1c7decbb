/*
 * dwUserID, iIndex and iErrorID, three 4-byte fields, 12 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeamSummonRewardFail
{
	public uint dwUserID;
	public int iIndex;
	public int iErrorID;
}
