/// 需要的资源/条件: iType 是 GuideLack.ELackType, iID 是资源/道具/建筑...的ID, iCount 是数量(缺少时是缺少的数量)
public struct LackRes
{
    public int iType;
    public int iID;
    public int iCount;

    public LackRes(int type, int id, int count)
    {
        iType = type;
        iID = id;
        iCount = count;
    }
}
