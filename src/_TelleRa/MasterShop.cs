/*
 * The gold shop window, like the mall but with no diamond label. It shows the gold balance, waits
 * a frame, loads the slot prefab, then lists the MARKET_NORMAL goods.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 普通商店: 用金币买的商品(PlayerData.GlobalData 的 MARKET_NORMAL)
/// </summary>
public class MasterShop : ShopWnd
{
	protected override IEnumerator InitDisplay()
	{
		UpdateDisplay(null);
		yield return 1;

		AssetBundleLoader.LoadPrefab(SLOT_PATH, (GameObject go) => {
			UpdateDisplay(PlayerData.GlobalData.GetDict((int)DATANAME.MARKET_NORMAL));
		});
	}

	public override void UpdateDisplay(object obj)
	{
		lbMoney.text = GlobalMethod.FormatValue(TownMain.MasterInfo.iGold);

		if (obj is XMap<long, System.ValueType>)
			ShowGoods(obj as XMap<long, System.ValueType>);
	}
}
