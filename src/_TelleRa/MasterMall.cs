/*
 * The diamond shop window. InitDisplay first fills the gold and diamond labels with no goods,
 * waits one frame, then loads the slot prefab and lists the MARKET_MALL goods through ShowGoods.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 商城: 用钻石买的商品(PlayerData.GlobalData 的 MARKET_MALL), 个性商品
/// </summary>
public class MasterMall : ShopWnd
{
	public UILabel lbDiamond;

	public static void Create()
	{
		MasterWnd.Create("MasterMall");
	}

	protected override IEnumerator InitDisplay()
	{
		UpdateDisplay(null);
		yield return 1;

		AssetBundleLoader.LoadPrefab(SLOT_PATH, (GameObject go) => {
			UpdateDisplay(PlayerData.GlobalData.GetDict((int)DATANAME.MARKET_MALL));
		});
	}

	public override void UpdateDisplay(object obj)
	{
		lbMoney.text = GlobalMethod.FormatValue(TownMain.MasterInfo.iGold);
		lbDiamond.text = GlobalMethod.FormatValue(TownMain.MasterInfo.iDiamond);

		// Any other argument, null included, refreshes only the balance labels.
		if (obj is XMap<long, System.ValueType>)
			ShowGoods(obj as XMap<long, System.ValueType>);
	}
}
