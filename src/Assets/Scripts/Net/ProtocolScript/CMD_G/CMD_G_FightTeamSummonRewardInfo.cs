/*
 * dwUserID and iChestIndex, followed by an inline CMD_G_NormalReward.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeamSummonRewardInfo
{
	public uint dwUserID;
	public int iChestIndex;
	public CMD_G_NormalReward Res;
}
