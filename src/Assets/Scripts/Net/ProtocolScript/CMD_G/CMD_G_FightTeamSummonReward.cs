/// <summary>
/// Four 4-byte fields, 16 bytes, with the default layout because no StructLayout is set.
/// </summary>
public struct CMD_G_FightTeamSummonReward
{
	public uint dwUserID;
	public uint dwFTID;
	public int iUserIndex;
	public int iChestIndex;
}
