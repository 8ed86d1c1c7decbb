/** 
 * @file ItemGroupID.cs
 * @brief: 物品ItemGroupID
 * @date 2013/10/22
 */

/// <summary>
/// 物品ItemGroupID
/// </summary>
public struct ItemGroupID
{
	/// <summary>
	/// An array is a reference, so copying this struct shares one array, which is null by default.
	/// </summary>
	public int[] iItemGroupID;
}
