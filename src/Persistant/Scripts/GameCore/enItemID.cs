/// <summary>
/// 资源的ID(LackRes.iID, 与 MasterData.CalcLackResource 的资源号相同)
/// </summary>
public enum enItemID
{
    Item_Gold = 1,      // 金币
    Item_Diamond = 2,   // 钻石
}
