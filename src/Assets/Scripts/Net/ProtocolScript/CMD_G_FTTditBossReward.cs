/// <summary>
/// Four 4-byte fields with the default sequential layout and no StructLayout set.
/// </summary>
public struct CMD_G_FTTBRewardInfo
{
    public uint dwUserID;
    public int iChestIndex;
    public int iItemID;
    public int iCount;
}
