/*
 * Builds the tooltip for emblem items and their rubble: name, base attribute ranges, current-level
 * attributes and skills, experience progress and fighting power, plus buttons that depend on the
 * open window. Show hands the Item to AssetBundleLoader, and Ready passes it on to Init. Init runs
 * the base ItemTip setup, gets the emblem attribute data from ExtraData or by item key, and calls
 * InitInfo. InitInfo fills every label and finishes with AdjustButtons and then AdjustLayout.
 * Attribute values are scaled and formatted through EquipmentTip's static helpers.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Elementarium Tip.
/// </summary>
public class ElmTip : ItemTip
{
	public UILabel lbBase;
	public UILabel lbCurr;
	public UILabel lbCritExp; 
	public UISlider barCurrExp;
	public Number numLv;
	public Number numPower;
	
	void Ready(object param)
	{		
		Init(param as Item);
	}

	void InitInfo(ref G_ItemBase itBase, ref CMD_G_ElmAttr elmAttr) 
	{		
		var itemData = new CMD_G_ItemData();
		itemData.iID = itBase.iID;
		this.slotItem.AddObj(itemData, null);

		if (itBase.iTID == (int)BackPackType.ELEMENTARIUM)
		{
			// 基本信息
			Item.InitName(this.lbName, ref itBase, elmAttr.iLevel);
			
			// 纹章点信息			
			var elmMarrow = ElmPowerStructs.GetElmMarrow(itBase.iID);
			var vrange = new G_ValueRange();
			ScriptInfo.GetValueRange((int)SpecialValueRange.SVR_EXP_EXTRATION, ref vrange);
			// A negative iBaseExp marks an emblem that cannot be consumed, so the bonus line is
			// cleared. Otherwise fExtraExpRate 0.25 shows as 25%.
			if (elmMarrow.iBaseExp >= 0)
			{
				lbCritExp.text = UILabelEx.Format("同类型吞噬[00FF00]{0}%[-]概率\\n(额外+{1}点经验)", 
					elmMarrow.fExtraExpRate * 100, 
					(int)vrange.fMaxVal);
			}
			else
			{
				lbCritExp.text = string.Empty;
			}

			// 基础属性		
			var sbtmp = new StringBuilder("[FFC001]" + UILabelEx.Get("基础属性") + "[-]\n");
			// Each attrs weight places the value between the marrow's fMin and fMax. For example,
			// fMin 10, fMax 20 and weight 0.4 give fexe 14. The loop is bounded by attrs.Length
			// but indexes elmMarrow.elmAttr with the same i.
			for (int i = 0; i < elmAttr.attrs.Length; i++)
			{
				var iAID = elmMarrow.elmAttr[i].iAID;
				var fmin = elmMarrow.elmAttr[i].fMin;
				var fmax = elmMarrow.elmAttr[i].fMax;
				var fexe = fmin + (fmax - fmin) * elmAttr.attrs[i];
				// The base block always evaluates at cultivation level 1, so it shows the level-1
				// value and the level-1 min to max range whatever the emblem's level.
				const int elementCultivation = 1;
				if (iAID != 0)
				{
					string buffer;
					// When fMin and fMax are equal, the weight is meaningless, so the colour uses
					// 1, the top tier in ColorElm.
					var fi = (fmax - fmin) > 1e-6f ? elmAttr.attrs[i] : 1f;
					if (GWord.dictAttrType.TryGetValue(iAID, out buffer))
					{
						sbtmp.Append(UILabelEx.Get(buffer)).AppendFormat(" [{0}]+", EquipmentTip.ColorElm(fi));
					}
					// The value is formatted to two decimals, then trailing zeros and the dot are
					// trimmed: 12.50 becomes "12.5", and 12.00 becomes "12.", then "12". The
					// suffix is added after that.
					var strvalue = EquipmentTip.AttrValue(iAID, ElmPowerStructs.G_CalcElmAttr(elementCultivation, fexe), true).ToString("0.00").TrimEnd('0');
					strvalue = strvalue.TrimEnd('.') + EquipmentTip.AttrSuffix(iAID, true);
					sbtmp.AppendFormat("{0} [-]({1}~{2})", strvalue, 
						EquipmentTip.AttrFormat(iAID, ElmPowerStructs.G_CalcElmAttr(elementCultivation, fmin), true),
						EquipmentTip.AttrFormat(iAID, ElmPowerStructs.G_CalcElmAttr(elementCultivation, fmax), true)).Append('\n');
				}
			}
			this.lbBase.text = sbtmp.ToString().TrimEnd('\n');			

			// 当前属性说明(Level > 0)
			if (elmAttr.iLevel > 0)
			{
				var elmUgd = ElmPowerStructs.GetElmUpgrade(elmMarrow.iRule, elmAttr.iLevel);

				// The same builder is emptied and reused for the current-level block.
				sbtmp.Remove(0, sbtmp.Length);
				int nCount = 0;
				for (int i = 0; i < elmMarrow.elmAttr.Length; ++i)
				{					
					// nCount counts non-zero attributes. The separator is chosen by the array
					// index: even indices above 0 end the line, and all others add two spaces. A
					// newline is added after the loop when nCount is odd.
					if (elmMarrow.elmAttr[i].iAID != 0)
					{
						string buffer;
						if (GWord.dictAttrType.TryGetValue(elmMarrow.elmAttr[i].iAID, out buffer))
						{
							var step = elmMarrow.elmAttr[i].fMax - elmMarrow.elmAttr[i].fMin;
							var pct = step > 1e-6f ? elmAttr.attrs[i] : 1f;
							sbtmp.AppendFormat("当前{0} [{1}]+", UILabelEx.Get(buffer), EquipmentTip.ColorElm(pct));
							// Unlike the base block, this value is evaluated at the emblem's
							// actual level.
							var fValue = elmMarrow.elmAttr[i].fMin + step * elmAttr.attrs[i];
							
							if (i > 0 && i % 2 == 0)
							{						
								sbtmp.Append(EquipmentTip.AttrFormat(elmMarrow.elmAttr[i].iAID,
									ElmPowerStructs.G_CalcElmAttr(elmAttr.iLevel, fValue), true)).Append("[-]\n");
							}
							else
							{
								sbtmp.Append(EquipmentTip.AttrFormat(elmMarrow.elmAttr[i].iAID,
								ElmPowerStructs.G_CalcElmAttr(elmAttr.iLevel, fValue), true)).Append("[-]  ");
							}
						}	
						nCount++;
					}
				}

				if (nCount % 2 != 0)
				{
					sbtmp.Append("\n");
				}
				if (elmMarrow.iBaseExp >= 0)
				{
					sbtmp.Append(UILabelEx.Format("吞噬经验值 [FFFF00]{0}[-]", 
						         elmMarrow.iBaseExp));
				}
				else
				{
					sbtmp.Append(UILabelEx.Get("无法被吞噬"));
				}

				// This single item ID gets a fixed skill text. All other emblems list the equip
				// skill and the backup skill looked up for the current level.
				if (itBase.iID == 30076)
				{
					string remarkstr = "混沌之力";
					sbtmp.AppendFormat("\\n[FFC001]【{0}】：[-]", remarkstr)
						.Append("濒死时，对敌方全军造成20%自己最大生命值的伤害，并100%概率在下一回合复活。");
					lbCurr.text = sbtmp.ToString();
				}
				else
				{
					if (itBase.iEquipSkill != 0)
					{
						int id = 0;
						// Maps the skill group and the emblem level to a concrete skill ID through
						// the ref argument. GetSkillMain then loads that skill's name and
						// description bytes.
						ScriptInfo.G_GetEquipSkill(itBase.iEquipSkill, elmAttr.iLevel, ref id);
						var sm = new G_SkillMain();
						ScriptInfo.GetSkillMain(id, ref sm);						
						sbtmp.AppendFormat("\\n[FFC001]【{0}】：[-]", 
						                   Converter.Bytes2String(sm.szName))
							.Append(Converter.Bytes2String(sm.szDesc));
					}
					if (itBase.iBackup != 0)
					{
						int id = 0;
						ScriptInfo.G_GetEquipSkill(itBase.iBackup, elmAttr.iLevel, ref id);
						var sm = new G_SkillMain();
						ScriptInfo.GetSkillMain(id, ref sm);						
						sbtmp.AppendFormat("\\n[FFC001]【{0}】：[-]", 
						                   Converter.Bytes2String(sm.szName))
							.Append(Converter.Bytes2String(sm.szDesc));
					}
					lbCurr.text = sbtmp.ToString();
				}


				// 底部信息
				var nextUgd = ElmPowerStructs.GetElmUpgrade(elmMarrow.iRule, elmAttr.iLevel + 1);
				// Progress is measured inside the current level. For example, iExp 150 with a
				// current threshold of 100 and a next threshold of 300 gives 50/200 and a slider
				// value of 0.25. A non-positive gap shows a full bar and "0/0".
				var currexp = elmAttr.iExp - elmUgd.iUpgradeExp;
				var nextexp = nextUgd.iUpgradeExp - elmUgd.iUpgradeExp;
				if(nextexp > 0)
				{
					this.barCurrExp.sliderValue = (float)currexp / (float)nextexp;
					this.barCurrExp.GetComponentInChildren<UILabel>().text = string.Format("{0}/{1}", currexp, nextexp);
				}
				else
				{
					this.barCurrExp.sliderValue = 1;
					this.barCurrExp.GetComponentInChildren<UILabel>().text = "0/0";
				}
				var flag = new G_BattleFlag();
				// The level number shows nextUgd's iLevel with the "l" prefix passed to Number.
				this.numLv.SetValue("l" + nextUgd.iLevel);
				this.numPower.SetValue(MasterData.CalcElmMarrowFightingPower(ref elmMarrow, ref elmAttr, ref flag).ToString());
			}
			else
			{
				// A level-0 emblem has no current stats, so the current block, the experience bar
				// and the power display are hidden.
				this.lbCurr.cachedTransform.parent.gameObject.SetActive(false);
				this.barCurrExp.gameObject.SetActive(false);
				this.numPower.transform.parent.gameObject.SetActive(false);
			}
		}
		else
		{
			// Rubble items: the name colour is computed with int.MaxValue as the level. Rubble
			// with positive iBaseExp shows its experience value, otherwise it shows the
			// one-level-up text. Segments 1, 2, 4, 5 and 6 are hidden, leaving 0 and 3.
			lbName.text = string.Format("{0}{1}", GlobalMethod.getIDStr(itBase.iID),
                Item.ColorName(ref itBase, int.MaxValue));
			var elmRubble = ElmPowerStructs.GetElmRubble(itBase.iID);
			if (elmRubble.iBaseExp > 0)
			{
				this.lbCurr.text = UILabelEx.Format("吞噬经验值 [FFFF00]{0}[-]", elmRubble.iBaseExp);
			}
			else
			{
				this.lbCurr.text = UILabelEx.Get("把纹章等级直接提升1级");
			}
			this.lbCritExp.gameObject.SetActive(false);
			this.barCurrExp.gameObject.SetActive(false);
			this.goSegments[1].SetActive(false);
			this.goSegments[2].SetActive(false);
			this.goSegments[4].SetActive(false);
			this.goSegments[5].SetActive(false);
			this.goSegments[6].SetActive(false);
		}
		// The description and sell price are set for both branches before buttons and layout are
		// adjusted.
		lbDesc.text = Item.ColorDesc(Converter.RealTrim(ref itBase.szDesc));

		lbPrice.text = this.strPrePrice + itBase.iSellPrice;		

		AdjustButtons();
		AdjustLayout();
	}

	public override void Init(Item obj)
	{
		base.Init(obj);
        var itBase = obj.Base;

		// ExtraData, when present, takes priority over looking the attributes up by the item's
		// key.
		var elmAttr = (mObj.ExtraData == null) ?
			Item.GetElmAttrData(mObj.Data.key) :
			(CMD_G_ElmAttr)mObj.ExtraData;
		if (elmAttr.key == 0)
		{
			// A zero key gets a fresh two-element array of zeros, so every weight is 0 and each
			// base value shows as fMin.
			elmAttr.attrs = new float[2];
		}
		InitInfo(ref itBase, ref elmAttr);
	}

	public override void InitByID(int itemID)
	{
        return;
	}

	protected override void AdjustButtons()
	{
		// The default handlers are registered first. The branches below relabel, hide or re-target
		// buttons depending on which master window is open.
		GlobalMethod.RegistObjectMessage(this.btnUse.gameObject,
            this.gameObject,
            "OnButtonUse",
            UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(this.btnSell.gameObject,
            this.gameObject,
            "OnButtonSell",
            UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(this.btnExit.gameObject,
            this.gameObject,
            "OnButtonExit",
            UIButtonMessage.Trigger.OnClick);

		var wndPower = MasterWnd.Wnd as ElmWndPower;
		if (wndPower)
		{
            // The tip's item sits in a slot. If that slot is not an ElmSlot, the matching emblem
            // slot is found in the power window by the item's iIndex.
            var parentSlot = mObj.cachedTransform.parent.GetComponent<ItemSlot>();
            var elmSlot = parentSlot as ElmSlot;
			if (!elmSlot)
			{
				elmSlot = wndPower.GetSlotByIndex(parentSlot.Obj.Data.iIndex);
			}
			if(elmSlot && elmSlot.isLock)
			{
				this.btnUse.GetComponentInChildren<UILabel>().text = "解 锁";
				this.btnSell.gameObject.SetActive(false);

                // For a locked slot, the use button is re-registered to send UnLockElm to the slot
                // object, and selling is hidden.
                GlobalMethod.RegistObjectMessage(this.btnUse.gameObject,
                        elmSlot.gameObject,
                        "UnLockElm",
                        UIButtonMessage.Trigger.OnClick);
			}
			else
			{
				if(mObj.Base.iTID == (int)BackPackType.RUBBLE)
				{
					this.btnUse.gameObject.SetActive(false);
				}
				else
				{
					this.btnUse.GetComponentInChildren<UILabel>().text = "吞 噬";
					// Items whose iIndex exceeds 65536 get no sell button.
					if(mObj.Data.iIndex > 65536)
					{
						this.btnSell.gameObject.SetActive(false);
					}				
				}				
			}
		}
		else
		{
			// In the shop, the price, money icon and colour are copied from the ShopSlot, and the
			// skin reflects bBuyable. The method returns early, so the sell-price check below does
			// not run.
			if (MasterWnd.Wnd is ShopWnd)
			{
				this.btnUse.GetComponentInChildren<UILabel>().text = "购 买";
				this.btnSell.gameObject.SetActive(false);
                var ss = mObj.transform.parent.GetComponent<ShopSlot>();
				this.spMoney.atlas = ss.icoMoney.atlas;
				this.spMoney.spriteName = ss.icoMoney.spriteName;
				this.lbPrice.color = ss.lbPrice.color;
				this.lbPrice.text = UILabelEx.Format("[FFEEAC]价格：    [-]{0}", ss.lbPrice.text);
				if(!ss.bBuyable)
				{
					GlobalMethod.SetImageButtonSkin(this.btnUse, "bt_hui", "bt_hui", "bt_hui");
				}
                else
                {
                    GlobalMethod.SetImageButtonSkin(this.btnUse, "bt_lv", "bt_lv", "bt_cheng");
                }

                return;
			}
			else
			{
				this.btnSell.gameObject.SetActive(false);
				this.btnUse.gameObject.SetActive(false);
			}
		}

		// 无出售价格
		var var = this.lbPrice.text.Substring(this.strPrePrice.Length);
		string strPriceValue = NGUITools.StripSymbols(var);
		int iPrice = int.Parse(strPriceValue);
		if (iPrice < 0)
		{
			this.btnSell.gameObject.SetActive(false);
			this.spMoney.gameObject.SetActive(false);
			this.lbPrice.text = UILabelEx.Get("无法出售");
		}
	}

    public static void Show(GameObject parent, Item it, AssetBundleLoader.DelegateAdded onCreated = null)
    {
		AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIToolTip/ElmTip", it, onCreated);
    }
}
