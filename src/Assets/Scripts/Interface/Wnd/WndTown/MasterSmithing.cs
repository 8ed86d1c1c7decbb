/*
 * A town forge panel for upgrading one selected equipment item. Start reads the cooldown cap and
 * the remaining cooldown, then resets the panel to an empty state with the smithing button
 * disabled. InitDisplay then waits a frame, refreshes the panel and loads the equipment list.
 * Picking an item goes through ShowItemTip, which stores it in the shared static mItem, fills in
 * the gold and material costs and the stat preview, and enables the button. Update counts leftTime
 * down every frame; UpdateDisplay responds to cooldown and equipment data. The two button handlers
 * check gold or diamonds before handing off to MasterMessage.
 */
using UnityEngine;
using System.Collections;

public class MasterSmithing : ForgeWnd
{
	const int slotColumns = 2;
	public static int Smithy = 0;
	/// <summary>
	/// Null until an item is picked in ShowItemTip; Start clears it each time the panel opens.
	/// </summary>
	public static Item ItemSelected{get{return mItem;}}
	static Item mItem;

	public UIImageButton btnSmithing;
	public UIImageButton btnClearCD;
	public ItemSlot slotEquip;
	public UILabel lbName;
	public UILabel lbCooldown;
	public UILabel lbVipNeed;
	public IconValue ivGold;
	public IconValue ivProp;
	public UILabel[] lbStatus;
	public UILabel[] lbBaseStatus;
	public UILabel[] lbSmithingStatus;
	public UISprite[] spUpArrows;

	/// <summary>
	/// Remaining cooldown in seconds; it is clamped at zero and ticks down in Update.
	/// </summary>
	float leftTime = 0f;
	/// <summary>
	/// Cooldown the next smithing would add, worked out from the selected item's level.
	/// </summary>
	float addTime = 0f;
	/// <summary>
	/// Cap on remaining cooldown; above it, smithing is swapped out for the clear-cooldown button.
	/// </summary>
	float cdTime = 0f;

	void Awake()
	{
		WindowName.text = "强 化";
		GlobalMethod.RegistObjectMessage(btnSmithing.gameObject, this.gameObject, "OnBtnSmithing", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(btnClearCD.gameObject, this.gameObject, "OnBtnClearCD", UIButtonMessage.Trigger.OnClick, true);
		GuideArrow.Pause();
	}
	
	void Start()
	{
		CheckSmithyFunc();

		var range = new G_ValueRange();
		if(!ScriptInfo.GetValueRange(1004,ref range))
			range.fMaxVal = 1200;
		cdTime = range.fMaxVal;
		
		var cooldown = PlayerData.MyData.GetData<CMD_G_CooldownData>(14, 1L);
		// The stored leftTime is an end point on the CalcTotalSeconds scale, so subtracting now
		// gives the seconds left: end 5000 and now 4700 give 300.
		if(cooldown.iType == 1)
			leftTime = cooldown.leftTime - GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
		else
			leftTime = 0;
		UpdateCooldown();
		int vipLevel = VIPData.GetVipGradeByPrivilegeType(E_VIP_Define.VIP_PRIVILEGE_CLODDOWN);
		lbVipNeed.text = "VIP"+vipLevel+ "免除冷却";

		btnSmithing.collider.enabled = false;
		GlobalMethod.SetImageButtonSkin(btnSmithing,"bt_hui","bt_hui","bt_hui");
		lbName.text = string.Empty;
		ivGold.Init(GuideLack.ELackType.ELT_RES,1,0,string.Empty,null);
		ivProp.gameObject.SetActive(false);
		for(int i = 0;i < lbStatus.Length;++i)
		{
			lbBaseStatus[i].text = string.Empty;
			lbSmithingStatus[i].text = string.Empty;
			spUpArrows[i].gameObject.SetActive(false);
		}
		mItem = null;
	}

	void Update()
	{
		if(leftTime>0)
		{
			leftTime -= Time.deltaTime;
			// The clamp keeps the label from going negative and stops further updates once zero is
			// reached.
			if(leftTime<0f) leftTime = 0;
			UpdateCooldown();
		}
	}

	void UpdateCooldown()
	{
		if(VIPData.GetCanStrengNoCost())
		{
			lbCooldown.text = UILabelEx.Get("[0E7300]冷却："+"[-]    "+"[692A00]无冷却[-]");
			btnClearCD.gameObject.SetActive(false);
			btnSmithing.gameObject.SetActive(true);
		}
		else
		{
			if (leftTime<0) 
				leftTime = 0;
			long totalSeconds = (long)leftTime;
			long addSeconds = (long)(leftTime + addTime);
			string color = totalSeconds>cdTime?"[0E7300]冷却："+"[-]    "+"[FF0000]":"[0E7300]冷却："+"[-]    "+"[692A00]";
			// The seconds are split into h:m:s, so 3725 becomes 01:02:05 (3725/3600=1, 125/60=2,
			// 125%60=5). The colour turns red while the time is above cdTime.
			string oldTimeStr = string.Concat(string.Format(UILabelEx.Get(color) +"{0:00}:{1:00}:{2:00}[-]",totalSeconds/3600, totalSeconds%3600/60, totalSeconds%3600%60));
			color = addSeconds>cdTime?"[ff0000]":"[ffffff]";
			string newTimeStr = "";
			if(totalSeconds>cdTime)
			{
				newTimeStr = string.Empty;
			}
			else
			{
				// Once the remaining time drops to cdTime or below, the smithing button comes back
				// if the clear button was showing.
				if(btnClearCD.gameObject.activeInHierarchy)
				{
					btnClearCD.gameObject.SetActive(false);
					btnSmithing.gameObject.SetActive(true);
				}
			}
			
			lbCooldown.text = oldTimeStr+newTimeStr;
		}
	}

	protected override IEnumerator InitDisplay()
	{
		yield return 1;

		UpdateDisplay(null);
		InitEquipments(new int[]{4, 19});
		GuideArrow.Continue();
	}

	void OnBtnSmithing()
	{
		CMD_G_MasterData masterData = TownMain.GetMasterInfo();
		// The button's collider stays disabled until ShowItemTip runs, so mItem is set by the time
		// this handler can fire.
		int price = mItem.SmithingPrice;
		if(masterData.iGold < price)
		{
			Toast.Show(UILabelEx.Get("金币不足"));
		}
		else
		{
			MasterMessage.Send("SendSmithingEquip");
		}
	}

	void OnBtnClearCD()
	{
		var masterData = TownMain.GetMasterInfo();
		var range = new G_ValueRange();
		ScriptInfo.GetValueRange(1003,ref range);
		int cost = ScriptMethod.G_CalcClearCDCost(range.fMinVal, range.fMaxVal, (int)leftTime);
		// The cost comes back as a negative number. With 50 diamonds and a cost of -80 the sum is
		// -30, so the shortage message shows 80.
		if(masterData.iDiamond + cost <0)
		{
			MessageBox.ShosLackDiamond("需要[FF0000] "+(-cost)+" [-]钻石");
			return;
		}
		
		// On confirm, the dialog calls SendClearCD on MasterMessage's object.
		MessageBox.Show(MessageBox.MB.CONFIRM, "消除强化冷却&需要消耗[FF0000] "+(-cost)+" [-]钻石", MasterMessage.Instance.gameObject, "SendClearCD",1);
	}

	public void PlayAnimation()
	{
		Toast.Success(CMD_GAME.SUB_G_SMITHING_EQUIP_SUC);
		GlobalMethod.CreateEffectAnimation(slotEquip.gameObject,"DynamicPrefabs/UIEffects/ui_4018","4018_",true,1.25f,"_UniqueAnimation");
		
	}
	
	public override void UpdateDisplay (object obj)
	{
		if(obj is CMD_G_CooldownData)
		{
			var data = (CMD_G_CooldownData)obj;
			// Players whose VIP grade is at or above the grade for the cooldown privilege always
			// see zero.
			if(data.iType==1
			   &&VIPData.GetGrade()<VIPData.GetVipGradeByPrivilegeType(E_VIP_Define.VIP_PRIVILEGE_CLODDOWN))
				leftTime = data.leftTime - GlobalMethod.CalcTotalSeconds(System.DateTime.Now);
			else
			{
				leftTime = 0;
				lbCooldown.text = UILabelEx.Get("[0E7300]冷却："+"[-]    "+"[692A00]00:00:00[-]");
			}
		}
		// A null obj resets the buttons. A non-null obj whose cooldown is within the cap leaves
		// them as they are.
		if(leftTime>cdTime)
		{
			btnSmithing.gameObject.SetActive(false);
			btnClearCD.gameObject.SetActive(true);
		}
		else if(obj==null)
		{
			btnSmithing.gameObject.SetActive(true);
			btnClearCD.gameObject.SetActive(false);
		}

		// After equipment data arrives, or when the pressed slot is pnChip, that slot is refreshed
		// and its tip shown again.
		if(SiftSlot.goPressed && (obj is CMD_G_EquipData || SiftSlot.goPressed.cachedTransform==pnChip.cachedTransform))
		{
			var entrySlot = SiftSlot.goPressed.GetComponent<ItemEntrySlot>();
			if(entrySlot != null)
			{
				entrySlot.UpdateInfo(entrySlot.Obj);
				this.ShowItemTip(entrySlot.Obj);
			}
		}
	}

	public override void ShowItemTip(object obj)
	{
		if(obj is Item)
		{
			// The first selection turns on the button that Start disabled.
			if(!btnSmithing.collider.enabled)
			{
				btnSmithing.collider.enabled = true;
				GlobalMethod.SetImageButtonSkin(btnSmithing,"bt_lv","bt_lv","bt_cheng");
			}
				
			mItem = (Item)obj;
			G_ItemBase itemBase = mItem.Base;
			CMD_G_EquipData equipData = Item.GetEquipData(ItemSelected.Data.key); 
			G_Equipment equipInfo = mItem.Equip;
			slotEquip.AddObj(mItem.Data, null);

			CMD_G_MasterData masterData = TownMain.GetMasterInfo();
			int price = mItem.SmithingPrice;
			ivGold.Init(price, string.Empty);
			if(masterData.iGold < price)
			{
				ivGold.lbValue.color = Color.red;
				GlobalMethod.SetImageButtonSkin(btnSmithing,"bt_hui","bt_hui","bt_hui");
			}
			else
			{
				ivGold.lbValue.color = NGUIMath.HexToColor(0x692a00ff);
				GlobalMethod.SetImageButtonSkin(btnSmithing,"bt_lv","bt_lv","bt_cheng");
			}

			// An iCount of zero means the upgrade needs no material item.
			int numSmithing = equipInfo.iCount==0?0:mItem.SmithingPropNum;
			ivProp.gameObject.SetActive(numSmithing>0);
			if(numSmithing>0)
			{
				ivProp.Init(GuideLack.ELackType.ELT_ITEM, equipInfo.iGoods, numSmithing,string.Empty, null);
				if(MasterItem.GetItemCount(equipInfo.iGoods) < numSmithing )
				{
					ivProp.lbValue.color = Color.red;
					GlobalMethod.SetImageButtonSkin(btnSmithing,"bt_hui","bt_hui","bt_hui");
				}
				else
				{
					ivProp.lbValue.color = NGUIMath.HexToColor(0x692a00ff);
					GlobalMethod.SetImageButtonSkin(btnSmithing,"bt_lv","bt_lv","bt_cheng");
				}
			}

			Item.InitName(lbName, ref itemBase,equipData.iLevel);

			for (int i = 0; i < equipInfo.Status.Length; i++)
			{
				// Stats beyond the number of label rows are not shown.
				if(i>=lbStatus.Length)
					break;	
				string attrType;
				if(GWord.dictAttrType.TryGetValue(equipInfo.Status[i].iSID, out attrType))
				{
					if(string.IsNullOrEmpty(attrType))
					{
						lbStatus[i].transform.parent.gameObject.SetActive(false);
					}
					else
					{
						lbStatus[i].transform.parent.gameObject.SetActive(true);
						lbStatus[i].text = UILabelEx.Get(attrType+"：");
					}
				}
				else
				{
					Debug.LogError("Wrong Status: "+equipInfo.Status[i].iSID);
				}

				// The value at the current level is base plus the increment per level. The gain
				// uses truncated ints: base 10, increment 1.5 and level 1 give 11.5 and then 13,
				// so the gain shown is 13-11, "+2".
				float current =equipInfo.Status[i].fValue + equipInfo.Status[i].fIncValue * equipData.iLevel;
				float after = current + equipInfo.Status[i].fIncValue;
				lbBaseStatus[i].text = current.ToString("0");
				lbSmithingStatus[i].text = "+"+((int)after - (int)current).ToString();
				spUpArrows[i].gameObject.SetActive(true);
			}

		 	// The preview cooldown depends on the item's level, so the label is redrawn with the
		 	// new addTime.
		 	addTime = ScriptMethod.G_CalcSmithingCooldown(equipData.iLevel);
			UpdateCooldown();
			
		}
	}
}
