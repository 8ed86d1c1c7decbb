/*
 * Shows another player's black shop list from the keep data in a fixed six-position layout.
 * InitDisplay loads the slot prefab first. Then UpdateDisplay builds or reuses pooled slots for
 * the list, or updates one slot when an item of the keep kind changes.
 */
using UnityEngine; //for GameObject
using System;
using System.Collections;
using System.Collections.Generic; //for List
using Cmd;
using WhiteCat;
using Data;
using Logic;

// Black shop's infomation of other player.
public class BlackShopOther : ShopWnd {

	private const int SLOT_CNTS = 6;

	private static readonly Vector3[] arrayVetor3 = new Vector3[] {
		new Vector3(-20f, 0f, 0f),
		new Vector3(-20f, -150f, 0f),
		new Vector3(190f, 0f, 0f),
		new Vector3(190f, -150f, 0f),
		new Vector3(400f, 0f, 0f),
		new Vector3(400f, -150f, 0f),
	};
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override IEnumerator InitDisplay() {
		UpdateDisplay(null);
		yield return 1;
		
		AssetBundleLoader.LoadPrefab("DynamicPrefabs/UIUnit/ShopSlot", (GameObject go)=>{
			// Fills from the keep list rather than the player's own list, after the slot prefab
			// has loaded.
			UpdateDisplay(PlayerData.MyData.GetDict((int)CMD_GAME.RES_DATA_LIST_MARK_KEEP));
			GuideArrow.Continue();
		});
	}

	/// <summary>
	/// Updates the display.
	/// </summary>
	/// <param name="obj">Object.</param>
	public override void UpdateDisplay(object obj)
	{

		if (obj == null)
			return;

		// 黑店物品列表
		else if (obj is XMap<long, System.ValueType>) {
			XMap<long, System.ValueType> dictItem = obj as  XMap<long, System.ValueType>;

			GameObject pre = AssetBundleLoader.GetPrefab("DynamicPrefabs/UIUnit/ShopSlot");
			
			// Reuses existing pooled slots and creates only the missing ones. Unlike BlackShop,
			// leftover slots are not hidden.
			for (int i = slotList.Count; i < dictItem.Count; i++) {
				ShopSlot slot = Slot<Item, CMD_G_ItemData>.CreatePooled<ShopSlot>(pnClip.gameObject, pre);
				slot.cachedTransform.localPosition = arrayVetor3[i];
				slotList.Add(slot);
			}
			
			int index = 0;
			foreach(CMD_G_ItemData gItem in dictItem.Values) {
				ShopSlot slot = slotList[index++];
				slot.name = index.ToString();
				slot.AddObj(gItem);
			}
		}

		// 物品改变
		else if (obj is CMD_G_ItemData) {
			CMD_G_ItemData gCell = (CMD_G_ItemData)obj;

			if (gCell.iIndex == (int)CMD_GAME.RES_DATA_MARK_ITEM_KEEP) {
				CMD_G_ItemData gItem = PlayerData.MyData.GetData<CMD_G_ItemData>((int)CMD_GAME.RES_DATA_LIST_MARK_KEEP, gCell.iID);
				// Finds the slot by a child named after the item's iID, then sets it to the latest
				// stored data.
				pnClip.cachedTransform.Find(gCell.iID.ToString()).GetComponent<ShopSlot>().AddObj(gItem);
			}


			foreach (ShopSlot slot in slotList) {
				if(slot.gameObject.activeSelf) {
					slot.AddObj(slot.Obj.Data);
				}
			}
		}
	}
}
