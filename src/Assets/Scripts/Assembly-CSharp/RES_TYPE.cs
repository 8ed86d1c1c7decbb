/// 奖励/消耗的种类(G_NomalValue.iType)
public class RES_TYPE
{
	/// <summary>
	/// These numbers are G_NomalValue.iType codes, so keep them as they are.
	/// </summary>
	public const int RES_TYPE_RESOURCE = 1;	// 资源(iID: 资源编号)
	public const int RES_TYPE_ITEM = 2;		// 物品(iID: 物品编号)
}
