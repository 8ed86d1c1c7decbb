/*
 * Shows the player's black shop: currency labels, the next auto-refresh time, and up to six item
 * slots at fixed positions. InitDisplay fills the labels first. The list is filled once the slot
 * prefab is loaded. UpdateDisplay also takes single item changes. The refresh button asks for
 * confirmation and sends the refresh through MasterMessage.
 */
using Cmd;
using UnityEngine; //for GameObject
using System;
using System.Collections;
using System.Collections.Generic; //for List
using WhiteCat;
using Data;
using Logic;

public class BlackShop : ShopWnd {

	private const int SLOT_CNTS = 6;

	public UILabel lbDiamond;
	public UILabel lbNextRefresh;
	public UILabel lbTips;

	public UIImageButton btnRefresh;

	/// <summary>
	/// Slot positions by index, six entries to match SLOT_CNTS.
	/// </summary>
	private static readonly Vector3[] arrayVetor3 = new Vector3[] {
		new Vector3(0f, 0f, 0f),
		new Vector3(0f, -150f, 0f),
		new Vector3(190f, 0f, 0f),
		new Vector3(190f, -150f, 0f),
		new Vector3(412f, 0f, 0f),
		new Vector3(412f, -150f, 0f),
	};

	// Use this for initialization
	void Start () {
		GlobalMethod.RegistObjectMessage(btnRefresh.gameObject, gameObject, "OnButtonRefresh");

		lbNextRefresh.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnButtonRefresh() {
		G_ValueRange gVal = new G_ValueRange();
		// Reads the refresh cost from value range 605 and uses its maximum as the diamond amount.
		ScriptInfo.GetValueRange(605, ref gVal);
		int diamond = (int)gVal.fMaxVal;
		LackRes[] lackRes = new LackRes[1];
		lackRes[0].iType = 0;
		lackRes[0].iID = 2;
		// The amount is stored negated for CalcLackResource and negated back for the prompt.
		lackRes[0].iCount = -diamond;
		// Confirmation is asked only when this check returns true. The refresh message is sent by
		// SendRefreshMarket on MasterMessage.
		if (MasterData.CalcLackResource(ref lackRes, true)) {
			MessageBox.Show(MessageBox.MB.YN, "黑店刷新&需要花费{0}钻石，是否确定?".Format(-diamond), MasterMessage.Instance.gameObject, "SendRefreshMarket");
		}
	}

	protected override IEnumerator InitDisplay() {
		// A null argument only refreshes the labels. The slot list waits until the prefab that
		// UpdateDisplay fetches with GetPrefab has loaded.
		UpdateDisplay(null);
		yield return 1;


		AssetBundleLoader.LoadPrefab("DynamicPrefabs/UIUnit/ShopSlot", (GameObject go)=>{
			UpdateDisplay(PlayerData.MyData.GetDict((int)CMD_GAME.RES_DATA_LIST_MARK));
			GuideArrow.Continue();
		});
	}

	/// <summary>
	/// Updates the display.
	/// </summary>
	/// <param name="obj">Object.</param>
	public override void UpdateDisplay (object obj)
	{
		lbMoney.text = GlobalMethod.FormatValue(TownMain.MasterInfo.iGold);
		lbDiamond.text = GlobalMethod.FormatValue(TownMain.MasterInfo.iDiamond);
		// The currency and refresh labels update on every call, whatever the argument.
		lbNextRefresh.text = UILabelEx.Get("下次自动刷新时间：") + "[0E7300]" + CalcNextRefreshTime() + "[-]";

		if (obj == null)
			return;

		// 黑店物品列表
		else if (obj is XMap<long, System.ValueType>) {
			XMap<long, System.ValueType> dictItem = obj as  XMap<long, System.ValueType>;

			// Shows the tip only when the list has fewer than SLOT_CNTS items.
			lbTips.gameObject.SetActive(dictItem.Count < SLOT_CNTS);

			GameObject pre = AssetBundleLoader.GetPrefab("DynamicPrefabs/UIUnit/ShopSlot");
			
			// Adds pooled slots only for the shortfall, so slots from earlier calls are reused.
			for (int i = slotList.Count; i < dictItem.Count; i++) {
				ShopSlot slot = Slot<Item, CMD_G_ItemData>.CreatePooled<ShopSlot>(pnClip.gameObject, pre);
				slot.cachedTransform.localPosition = arrayVetor3[i];
				slotList.Add(slot);
			}
			
			int index = 0;
			foreach(CMD_G_ItemData gItem in dictItem.Values) {
				ShopSlot slot = slotList[index++];
				// Names are 1-based because index is incremented first. With 4 items, slots are
				// named "1" to "4" and the last two are hidden below.
				slot.name = index.ToString();
				slot.gameObject.SetActive(true);
				slot.AddObj(gItem);
			}

			for (int i = index; i < slotList.Count; i++) {
				slotList[i].gameObject.SetActive(false);
			}
		}

		// 物品改变
		else if (obj is CMD_G_ItemData) {
			CMD_G_ItemData gCell = (CMD_G_ItemData)obj;

			// For update kinds 3 and 4, the first active slot with the same item ID takes the new
			// count.
			if (gCell.iIndex == 3  || gCell.iIndex == 4) {
				foreach (ShopSlot s in slotList) {
					if (s.gameObject.activeSelf && s.Obj.Data.iID == gCell.iID) {
						CMD_G_ItemData gItem = s.Obj.Data;
						gItem.iCount = gCell.iCount;
						s.AddObj(gItem);
						break;
					}
				}
			}


			// Sets each active slot's own data again so it redraws.
			foreach (ShopSlot slot in slotList) {
				if(slot.gameObject.activeSelf) {
					slot.AddObj(slot.Obj.Data);
				}
			}
		}
	}
}
