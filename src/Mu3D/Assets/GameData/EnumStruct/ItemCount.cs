/** 
 * @file ItemCount.cs
 * @brief: 物品个数
 * @date 2013/10/22
 */

/// <summary>
/// 物品个数
/// </summary>
public struct ItemCount
{
	/// <summary>
	/// Three ints make 12 bytes; iWeights is an int, so weights are whole numbers.
	/// </summary>
	public int iID;
	public int iCount;
	public int iWeights;
}
