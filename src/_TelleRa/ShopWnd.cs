using UnityEngine;

/// <summary>
/// 商店窗口的基类(商城, 黑店...): SelectedItem 是当前选中的商品.
/// </summary>
public class ShopWnd : MasterWnd
{
	public enum ShopType
	{
		Normal = 0,		// 普通商店
		Mall = 1,		// 商城
		Black = 2,		// 黑店
	}

	/// 当前选中的商品
	public static MonoBehaviour SelectedItem = null;

	protected override void OnDestroy()
	{
		SelectedItem = null;
		base.OnDestroy();
	}
}
