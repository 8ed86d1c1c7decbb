/// <summary>
/// Holds dwUserID, iTower, iFoor and iSlot, then ElemTowerSlotInfo and costRes, with the default
/// sequential layout and no Pack set.
/// </summary>
public struct CMD_G_ElementFloorOccupySuc
{
    public uint dwUserID;
    public int iTower;
    public int iFoor;
    public int iSlot;
    public ElemTowerSlotInfo slotInfo;
    public CMD_G_NormalReward costRes;
}
