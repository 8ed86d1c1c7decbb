/*
 * Opens a popup on the message-box layer listing what was gained from opening a chest, with one
 * icon and amount per entry, laid out in a row centred on the parent.
 */
using UnityEngine;

/// <summary>
/// 开启(符文袋/宝箱)得到的东西: 每项一个 IconValue(资源或道具和数量).
/// </summary>
public class DlgChestItem : PopupWnd
{
	public const string PATH = "DynamicPrefabs/DlgChestItem";
	const float ICON_WIDTH = 80f;

	public GameObject goItems;

	public static void Show(LackRes[] reses)
	{
		AssetBundleLoader.AddChild(GetLayer(LAYER_MESSAGEBOX), PATH, null, delegate(GameObject go)
		{
			go.GetComponent<DlgChestItem>().Init(reses);
		});
	}

	void Init(LackRes[] reses)
	{
		InitCollider(gameObject, "OnButtonExit", true);
		for (int i = 0; i < reses.Length; i++)
		{
			// Centres the row: with 3 entries x is -80, 0 and 80; with 2 entries it is -40 and 40.
			// x is declared inside the loop, so each callback keeps its own value.
			float x = (i - (reses.Length - 1) / 2f) * ICON_WIDTH;
			IconValue.Create(goItems, (GuideLack.ELackType)reses[i].iType, reses[i].iID, reses[i].iCount, delegate(GameObject go)
			{
				go.transform.localPosition = new Vector3(x, 0f, 0f);
			});
		}
	}
}
