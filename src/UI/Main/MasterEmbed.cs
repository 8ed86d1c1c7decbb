/*
 * Gem-inlay window built on ForgeWnd: it lists equipment and gems filtered by the checked tab and
 * shows one chosen equipment with six gem sockets. ShowItemTip on an equipment item stores it in
 * the static mItem and fills the sockets from data store 7, opening only those below the item's
 * socket count. Double-clicking a gem sends SendEmbedGem for the first open socket whose gem type
 * does not clash with the other sockets. UpdateDisplay applies item updates to the list, and the
 * embed button sends SendEmbedEquip through the MasterMessage object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MasterEmbed : ForgeWnd
{
	const int slotColumns = 2;
	
	public GameObject btnEmbed;
	public ItemSlot slotEquip;
	public GemSlot[] slotGem;

	UICheckbox[] ckTypes;
	/// <summary>
	/// Reset to null in Start and set only by ShowItemTip; CheckEmbedType reads its key, so an
	/// equipment must be chosen before a gem is double-clicked.
	/// </summary>
	static Item mItem = null;
	public static Item ItemSelected
	{
		get
		{
			return mItem;
		}
	}

	void Awake()
	{
		WindowName.text = "镶 嵌";
		GameObject goRoot = MasterMessage.Instance.gameObject;
		GlobalMethod.RegistObjectMessage(btnEmbed, goRoot, "SendEmbedEquip", UIButtonMessage.Trigger.OnClick, true);
		ckTypes = transform.FindChild("GOCheck").GetComponentsInChildren<UICheckbox>();
		GuideArrow.Pause();
	}

	// Use this for initialization
	void Start ()
	{
		CheckSmithyFunc();
	
		btnEmbed.SetActive(false);
		mItem = null;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// On activation the tip is hidden and the list is filtered by the tab named btnEquip or
	/// btnGem.
	/// </summary>
	void OnActivate(bool bChecked)
	{
		if(bChecked)
		{
			BaseTip.Hide(null);
			foreach(UICheckbox ckType in ckTypes)
			{
				if(ckType.isChecked)
				{
					if(ckType.name == "btnEquip")
						Filter((int)G_ItemType.ItemEquip);
					else if(ckType.name == "btnGem")
						Filter((int)G_ItemType.ItemGem);
				}
			}
		}
	}

	/// <summary>
	/// Matching entries get consecutive positions so the visible ones pack without gaps; for equip,
	/// gem, equip under the equip filter, the two equips take positions 0 and 1. Entries with no
	/// item stay visible.
	/// </summary>
	void Filter(int type)
	{
		int nSlot = 0;
		foreach(ItemSlot slot in dictItemEntry.Values)
		{
			ItemEntrySlot itemEntrySlot = slot as ItemEntrySlot;
			itemEntrySlot.gameObject.SetActive(true);

			Item item = itemEntrySlot.Obj;

			if(item != null)
			{
				if(item.Base.iTID == type)
				{
					AsignSlot(itemEntrySlot, nSlot++);
				}
				else
				{
					itemEntrySlot.gameObject.SetActive(false);
				}
			}
		}

		if(switchablePanel != null)
		{
			switchablePanel.ResetPosition();
		}
	}

	protected override IEnumerator InitDisplay()
	{
		// Wait for default hero to be initiated.
		yield return 1;

		// Initiate equipping.
		InitEquipments(new int[] {(int)G_ItemType.ItemEquip, (int)G_ItemType.ItemGem});
		// Applies the initial tab filter to the freshly built list.
		OnActivate(true);

		GuideArrow.Continue();
	}

	public void OnDoubleClickGem(ItemEntrySlot slot)
	{
		if(slot && slot.Obj)
		{
			G_ItemBase item = slot.Obj.Base;
			
			if(item.iTID == (int)G_ItemType.ItemGem)
			{
				for(int i = 0; i < slotGem.Length; i++)
				{
					if(slotGem[i].bActivate && slotGem[i].Obj == null)
					{
						int iGemID = slot.Obj.Data.iID;
						
						if(CheckEmbedType(iGemID, i) == true)
						{
							// The message carries a count of 1 and the target socket; the list
							// entry is then given the remaining stack (count minus 1), while the
							// socket receives a single gem with index -1.
							CMD_G_ItemData embedData = slot.Obj.Data;
							embedData.iCount = 1;
							embedData.iIndex = i;
							MasterMessage.Send("SendEmbedGem", embedData);

							embedData.iCount = slot.Obj.Data.iCount - 1;
							CMD_G_ItemData emptyData = new CMD_G_ItemData
							{
								iID = embedData.iID,
								iCount = 1,
								iIndex = -1,
							};
							
							slotGem[i].MoveObj(slot.Obj, emptyData, embedData, null);
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Ticks the tab for type 4 or 5 if it is not already ticked; any other type matches no tab and
	/// changes nothing.
	/// </summary>
	public void CheckFilter(int type)
	{
		string strTypeName = string.Empty;

		switch (type)
		{
		case 4:
			strTypeName = "btnEquip";
			break;
		case 5:
			strTypeName = "btnGem";
			break;
		}

		foreach(UICheckbox ckType in ckTypes)
		{
			if(ckType.name == strTypeName)
			{
				if(ckType.isChecked == false)
				{
					ckType.isChecked = true;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Returns false if any other socket of the selected equipment holds a gem of the same iType;
	/// for example, a type-2 gem in socket 0 blocks another type-2 gem in socket 1, while socket 0
	/// itself is ignored.
	/// </summary>
	public bool CheckEmbedType(int gemID, int slotIdx)
	{
		CMD_G_EquipData equipData = Item.GetEquipData(mItem.Data.key);
		G_ItemGem emGemInfo = new G_ItemGem();
		ScriptInfo.GetItemGem(gemID, ref emGemInfo);

		for(int idx = 0; idx < equipData.Gem.Length; idx++)
		{
			G_ItemGem gemInfo = new G_ItemGem();
			ScriptInfo.GetItemGem(equipData.Gem[idx], ref gemInfo);

			if(idx != slotIdx && gemInfo.iType == emGemInfo.iType)
				return false;
		}

		return true;
	}

	public override void UpdateDisplay(object obj = null)
	{
		if (obj is CMD_G_EquipData)
			ShowItemTip(slotEquip.Obj);

		// Item updates are matched to list entries by iIndex: a zero ID or count destroys the
		// entry, a known index refreshes it, and a new index inserts an entry and reapplies the
		// filter.
		if (obj is CMD_G_ItemData)
		{
			CMD_G_ItemData data = (CMD_G_ItemData)obj;
			ItemSlot slot;
			object slotObj = null;
			if (dictItemEntry.TryGetValue(data.iIndex, out slotObj))
			{
				slot = (ItemSlot)slotObj;
            	if (data.iID == 0 || data.iCount == 0)
                {
					dictItemEntry.Remove(data.iIndex);
					Destroy(slot.gameObject);
                }
				else
					slot.AddObj(data);
			}
			else
			{
				InsertSiftItem(data);
				OnActivate(true);
			}
		}
	}

	public override void ShowItemTip(object obj)
	{
		Item item = obj as Item;
		if (item != null)
		{
			G_ItemBase itemInfo = item.Base;
			if (itemInfo.iTID == (int)G_ItemType.ItemEquip)
			{
				mItem = item;
				CMD_G_ItemData data = item.Data;
				slotEquip.AddObj(data);
				CMD_G_EquipData equipData = (PlayerData.MyData).GetData<CMD_G_EquipData>(7, (long)mItem.Data.key);
				// A key of 0 means store 7 has no record for this item, so a fresh record with six
				// empty gem entries is used.
				if (equipData.key == 0)
				{
					equipData = new CMD_G_EquipData();
					equipData.Gem = new int[6];
				}
				// For an nSlot of 3 with only Gem[0] set, socket 0 shows that gem, sockets 1 and 2
				// are empty but enabled, and sockets 3 to 5 are disabled so double-clicks skip
				// them.
				for (int i = 0; i < 6; i++)
				{
					var slot = slotGem[i];
					if (equipData.Gem[i] != 0 && i < equipData.nSlot)
					{
						CMD_G_ItemData item2 = new CMD_G_ItemData
						{
							iID = equipData.Gem[i],
							iCount = 1,
							iIndex = -1
						};
						slot.AddObj(item2);
					}
					else
					{
						slot.RemoveObj();
					}
					if (i < equipData.nSlot)
					{
						slot.Enable(true);
						slot.bActivate = true;
					}
					else
					{
						slot.Enable(false);
						slot.bActivate = false;
					}
				}
			}
		}
	}
}
