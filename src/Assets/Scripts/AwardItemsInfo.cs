/// <summary>
/// 收获、事件得到的奖励
/// </summary>
public struct AwardItemsInfo
{
	/// <summary>
	/// Filled by the caller and handed by ref to BuildingDataInfo's harvest and event setters.
	/// </summary>
	public int iGold;
	public int iFood;
	public int iXp;
	public int iCivi;
	public int iProp1;
	public int iPropNum1;
	public int iProp2;
	public int iPropNum2;
}
