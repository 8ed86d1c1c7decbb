/*
 * Base for shop windows. Subclasses pass a goods map to ShowGoods, which reuses pooled ShopSlot
 * objects. A click stores the chosen item in the static SelectedItem, which is cleared when the
 * window is destroyed. The class also works out the next scheduled refresh time of day.
 */
using System;
using System.Collections.Generic;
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

	public const string SLOT_PATH = "DynamicPrefabs/UIUnit/ShopSlot";
	public const int REFRESH_HOURS_INDEX = 606;

	public UILabel lbMoney;

	/// 商品格子
	protected List<ShopSlot> slotList = new List<ShopSlot>();

	/// <summary>
	/// 商品列表: 每件商品一个格子(不够时从池里加), 多余的格子隐藏
	/// </summary>
	protected void ShowGoods(XMap<long, ValueType> goods)
	{
		GameObject pre = AssetBundleLoader.GetPrefab(SLOT_PATH);
		// Slots are only ever added: with 3 slots and 5 goods, two pooled slots are created, and
		// with 5 slots and 3 goods none are.
		for (int i = slotList.Count; i < goods.Count; i++)
			slotList.Add(Slot<Item, CMD_G_ItemData>.CreatePooled<ShopSlot>(pnClip.gameObject, pre));
		int index = 0;
		foreach (CMD_G_ItemData gItem in goods.Values)
		{
			ShopSlot slot = slotList[index++];
			// The name is set after index is incremented, so slots are named from 1 upward in the
			// map's enumeration order.
			slot.name = index.ToString();
			slot.gameObject.SetActive(true);
			slot.AddObj(gItem);
		}
		// Slots left over from a longer earlier list are hidden, not destroyed.
		for (; index < slotList.Count; index++)
			slotList[index].gameObject.SetActive(false);
	}

	/// 黑市下次自动刷新的时刻: 每天从 0 点起每隔几小时(G_ValueRange 606)刷新一次
	protected string CalcNextRefreshTime()
	{
		G_ValueRange gVal = new G_ValueRange();
		int iHours = 6;
		// Falls back to 6 hours when the lookup fails or its max is below 1, which also keeps
		// iHours from being 0 in the division below.
		if (ScriptInfo.GetValueRange(REFRESH_HOURS_INDEX, ref gVal) && gVal.fMaxVal >= 1f)
			iHours = (int)gVal.fMaxVal;
		DateTime now = DateTime.Now;
		// At 14:20 with iHours 6, 14/6=2 and (2+1)*6=18 give 18:00. At 22:10 the result is 24
		// hours, which is 00:00 on the next day.
		DateTime next = now.Date.AddHours((now.Hour / iHours + 1) * iHours);
		return next.ToString("HH:mm");
	}

	/// 窗口的临时面板(Unit.goTemp): 商品提示、购买对话框放在这里
	protected override void Init(object param = null)
	{
		Unit.CreateSubPanel(gameObject);
		base.Init(param);
	}

	/// 点了商品格子(ItemSlot.OnClick): 记下商品, 提示的购买按钮(ItemTip.OnButtonUse)向它的格子发 OnButtonBuy
	public override void ShowItemTip(object obj)
	{
		// An obj that is not an Item becomes null through as, which clears the selection.
		SelectedItem = obj as Item;
	}

	protected override void OnDestroy()
	{
		SelectedItem = null;
		base.OnDestroy();
	}
}
