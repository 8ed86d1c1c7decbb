/*
 * Builds equipment tooltips, either a single panel for an item ID or a Left and Right pair
 * comparing the item equipped in a slot with another item. InitInfo fills the name, sell price,
 * equipment-type description with per-level status bonuses, gem holes, forge attributes and
 * fighting power, then calls AdjustButtons and AdjustLayout. The static helpers scale and format
 * battle attributes by attribute ID and are also used by ElmTip. ColorForgeAttr and ColorElm pick
 * a quality colour by whether a value falls below 30%, below 80% or above its range.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Tips For Sword or Dowry
/// </summary>
public class EquipmentTip : ItemTip
{
    /// <summary>
    /// Indexed by gem slot, so each array needs at least nSlot entries.
    /// </summary>
    public UISprite[] spEmbedHole;
    public UISprite[] spEmbedPoint;
    public UILabel[] lbEmbedAttr;
    public UILabel lbForge;
    public UILabel lbExtern;
    public Number numPower;

    private class Params
    {
        public int slot = 0;
        public Item item;
        public Params(int index, Item it)
        {
            slot = index;
            item = it;
        }
    }

    void Awake()
    {
        transform.parent.name = "ItemTip";
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Closing destroys the shared parent, which removes both panels of a comparison tip.
    /// </summary>
    void OnButtonExit()
    {
        Destroy(transform.parent.gameObject);
    }

    void OnDestroy()
    {
        // Destroying either panel also destroys the parent and with it the sibling panel.
        Destroy(transform.parent.gameObject);
    }

    private void InitInfo(ref G_ItemBase itBase, ref CMD_G_EquipData eqData)
    {
        {			
            var itemData = new CMD_G_ItemData();
            itemData.iID = itBase.iID;
            this.slotItem.AddObj(itemData, null);

            // 装备名称
            Item.InitName(this.lbName, ref itBase, eqData.iLevel);

            // 出售价格
            this.lbPrice.text = this.strPrePrice + Item.CalcSellPrice(itBase.iID, eqData.iLevel);

            // 装备描述
            var eqBase = Item.GetEquip(itBase.iID);
            var sbTmp = new StringBuilder();
            // GWord.dictEquipType is read with the indexer, which throws KeyNotFoundException for
            // an unknown iEID.
            sbTmp.AppendFormat("{0}\n{1}", UILabelEx.Get(GWord.dictEquipType[eqBase.iEID]), strDescription(ref itBase));
            for (int i = 0; i < eqBase.Status.Length; ++i)
            {
                if (eqBase.Status[i].iSID != 0)
                {
                    // Level and increment are passed so each status line can append a bonus. For
                    // example, level 5 with fIncValue 2 appends "(+10)" for an attribute without
                    // scaling.
                    sbTmp.Append('\n').Append(
                        AttrInfoFormat(eqBase.Status[i].iSID,
                                    eqBase.Status[i].fValue,
                                    eqData.iLevel,
                                    eqBase.Status[i].fIncValue));
                }
            }
            this.lbDesc.text = sbTmp.ToString();

            // 宝石孔信息
            for (int i = 0; i < eqData.nSlot; i++)
            {
                // Each used hole's parent is shown and moved 22 units up from wherever it
                // currently is.
                this.spEmbedHole[i].transform.parent.gameObject.SetActive(true);
                this.spEmbedHole[i].transform.parent.localPosition += new Vector3(0, 22, 0);

                // A gem ID of 0 is an empty hole. Otherwise, only the gem attributes known to
                // dictAttrType are listed, one per line.
                if (eqData.Gem[i] != 0)
                {
                    this.spEmbedPoint[i].gameObject.SetActive(true);

                    var itemGem = new G_ItemGem();
                    if (ScriptInfo.GetItemGem(eqData.Gem[i], ref itemGem))
                    {
                        string values = string.Empty;
                        foreach (var gemAttr in itemGem.Attr)
                        {
                            if (gemAttr.iAID != 0 && GWord.dictAttrType.ContainsKey(gemAttr.iAID))
                            {
                                values += AttrInfoFormat(gemAttr.iAID, gemAttr.fValue) + '\n';
                            }
                        }
                        this.lbEmbedAttr[i].text = values.TrimEnd('\n');
                    }
                }
            }

            // 锻造属性信息
            string strValues = string.Empty;
            for (int i = 0; i < eqData.Forge.Length; i++)
            {
                // Each non-zero forge attribute goes on its own line. The leading newline is
                // trimmed, and the label is hidden when there are none.
                if (eqData.Forge[i].iAID != 0)
                {
                    strValues += "\n" + AttrForgeFormat(itemData.iID, 
						eqData.Forge[i].iAID, eqData.Forge[i].fValue);
                }
            }
			if (string.IsNullOrEmpty(strValues))
			{
				this.lbForge.gameObject.SetActive(false);
			}
			else
			{
				this.lbForge.text = "[05DFE7]" + strValues.TrimStart('\n') + "[-]";
			}
            

            // 附魔属性
			this.lbExtern.text = "[A907A9]附魔";
			if (this.lbExtern.text == "[A907A9]附魔")
			{
				this.lbExtern.gameObject.SetActive(false);
			}

			// 装备战斗力
			this.numPower.SetValue(MasterData.CalcEquipmentFightingPower(itBase.iID, ref eqData).ToString());

        }

        AdjustButtons();
        AdjustLayout();
    }

    public override void Init(Item itemInfo)
    {
        mObj = itemInfo;
        var itBase = mObj.Base;

        var eqData = new CMD_G_EquipData();
        // Only equipment and dowry items load equip data. Other types keep the default-constructed
        // struct.
        if (itBase.iTID == (int)BackPackType.EQUIPMENT || itBase.iTID == (int)BackPackType.DOWRY)
        {
            eqData = (mObj.ExtraData == null) ?
                Item.GetEquipData(mObj.Data.key) :
                (CMD_G_EquipData)mObj.ExtraData;
        }

        InitInfo(ref itBase, ref eqData);
    }

    public void InitBySlot(int iSlot)
    {
        // There is no Item behind a slot-based panel, so mObj is cleared.
        mObj = null;

        var itemData = PlayerData.MyData.GetData<CMD_G_ItemData>((int)BackPackType.EQUIPPED, iSlot);
        // An iIndex of 0 means the slot is empty, and the Left panel is hidden instead of filled.
        if (itemData.iIndex == 0) // 若是当前栏位无装备
        {
            this.gameObject.SetActive(false);
            return;
        }

        var itBase = Item.GetBase(itemData.iID);
        var eqData = Item.GetEquipData(itemData.key);
        InitInfo(ref itBase, ref eqData);
    }

    /// <summary>
    /// Built only from static tables: the sell price is iSellPrice, status lines carry no level
    /// bonus, and forge and extra lines are hidden.
    /// </summary>
    public override void InitByID(int itemID)
    {
        var itBase = new G_ItemBase();
        ScriptInfo.GetItemBase(itemID, ref itBase);
        var eqBase = new G_Equipment();
        ScriptInfo.GetEquipment(itemID, ref eqBase);

        var itemData = new CMD_G_ItemData();
        itemData.iID = itemID;
        this.slotItem.AddObj(itemData, null);

        // 装备名称
        Item.InitName(this.lbName, ref itBase);

        // 出售价格
        this.lbPrice.text = this.strPrePrice + itBase.iSellPrice;

        // 装备描述
        this.lbDesc.text = UILabelEx.Get(GWord.dictEquipType[eqBase.iEID]) + "\n" + strDescription(ref itBase);
        for (int i = 0; i < eqBase.Status.Length; ++i)
        {
            if (eqBase.Status[i].iSID != 0)
            {
                this.lbDesc.text += "\n" + AttrInfoFormat(eqBase.Status[i].iSID, eqBase.Status[i].fValue);
            }
        }
        this.lbForge.gameObject.SetActive(false);
        this.lbExtern.gameObject.SetActive(false);

        // 战斗力计算
        var eqData = new CMD_G_EquipData();
        // Empty forge and gem arrays, with 2 and 6 entries, let fighting power be computed for the
        // bare item.
        eqData.Forge = new CMD_G_Forge[2];
        eqData.Gem = new int[6];
        numPower.SetValue(MasterData.CalcEquipmentFightingPower(itBase.iID, ref eqData).ToString());

        AdjustButtons();
        AdjustLayout();
    }

    public static void Show(GameObject parent, int iSlot, Item it, AssetBundleLoader.DelegateAdded onCreated = null)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIToolTip/EquipmentTip", null, (go) =>
            {
                // Left shows what is equipped in iSlot and Right shows the offered item. onCreated
                // runs after both panels are filled.
                go.transform.FindChild("Left").GetComponent<EquipmentTip>().InitBySlot(iSlot);
                go.transform.FindChild("Right").GetComponent<EquipmentTip>().Init(it);
                if (onCreated != null)
                {
                    onCreated(go);
                }
            }
        );
    }

    public static void Show(GameObject parent, int itemID, AssetBundleLoader.DelegateAdded onCreated = null)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIToolTip/EquipmentTip", null, (go) =>
            {
                go.transform.FindChild("Right").GetComponent<EquipmentTip>().InitByID(itemID);
                // Only the Right panel is used for an item looked up by ID.
                go.transform.FindChild("Left").gameObject.SetActive(false);
                if (onCreated != null)
                {
                    onCreated(go);
                }
            }
        );
    }

    /// <summary>
    /// The first group gets "%" only in real format. The second group always gets "%". Every other
    /// ID gets no suffix.
    /// </summary>
    public static string AttrSuffix(int iAID, bool realfmt = false)
    {
        string strSuffix = string.Empty;
        switch (iAID)
        {
            case (int)tagBATTLE_ATTR.ATTR_CRIT:             		//暴击率
            case (int)tagBATTLE_ATTR.ATTR_CRIT_PERCENT:     		//暴击效果
            case (int)tagBATTLE_ATTR.ATTR_EVADE_PERCENT:     		//闪避效果
            case (int)tagBATTLE_ATTR.ATTR_ANTI_CRIT_PERCENT:  	//专精效果 
                strSuffix = realfmt ? "%" : string.Empty;
                break;
            case (int)tagBATTLE_ATTR.ATTR_EVADE:                	//闪避率
            case (int)tagBATTLE_ATTR.ATTR_ANTI_CRIT:            	//专精率
            case (int)tagBATTLE_ATTR.ATTR_EXP_EXTRACT:          	//吞噬概率80% * (0.00X + 0.00X)
            case (int)tagBATTLE_ATTR.ATTR_EXP_EXTRACT_PERCENT:		//吞噬额外经验100
            case (int)tagBATTLE_ATTR.ATTR_DMG_REDUCE_RATE:
            case (int)tagBATTLE_ATTR.ATTR_REAL_DMG_RATE:			//真实伤害
            		strSuffix = "%";
                break;
            default:
                break;
        }
        return strSuffix;
    }

    /// <summary>
    /// Scaling factors: the first group is multiplied by 100 in real format and by 1000 otherwise,
    /// the second group always by 100, ID 0 by 0, and all others by 1. For example, a crit value of
    /// 0.05 becomes 5 in real format and 50 otherwise.
    /// </summary>
    public static float AttrValue(int iAID, float fValue, bool realfmt = false)
    {
        int iMul = 1;
        switch (iAID)
        {
            case (int)tagBATTLE_ATTR.ATTR_CRIT:             	  //暴击率
            case (int)tagBATTLE_ATTR.ATTR_CRIT_PERCENT:     	  //暴击效果
            case (int)tagBATTLE_ATTR.ATTR_EVADE_PERCENT:    	  //闪避效果
            case (int)tagBATTLE_ATTR.ATTR_ANTI_CRIT_PERCENT:  	  //专精效果
                iMul = realfmt ? 100 : 1000;
                break;
            case (int)tagBATTLE_ATTR.ATTR_EVADE:                  //闪避率
            case (int)tagBATTLE_ATTR.ATTR_ANTI_CRIT:            //专精率
            case (int)tagBATTLE_ATTR.ATTR_EXP_EXTRACT:          //吞噬概率80 * (0.00X + 0.00X)
            case (int)tagBATTLE_ATTR.ATTR_EXP_EXTRACT_PERCENT:  //吞噬额外经验100
            case (int)tagBATTLE_ATTR.ATTR_DMG_REDUCE_RATE:
            case (int)tagBATTLE_ATTR.ATTR_REAL_DMG_RATE:        //真实伤害
                	iMul = 100;
                break;
            case 0:
                iMul = 0;
                break;
            default:
                break;
        }
        return fValue * iMul;
    }

    /// <summary>
    /// Percentage-type IDs keep up to two decimals in real format and are rounded otherwise. For
    /// example, crit 0.125 gives "12.5%" in real format and "125" otherwise. All other IDs are
    /// rounded to an integer before the suffix is added.
    /// </summary>
    public static string AttrFormat(int iAID, float fValue, bool realfmt = false)
    {

        string strValue = string.Empty;
        switch (iAID)
        {
            case (int)tagBATTLE_ATTR.ATTR_CRIT:             //暴击率
            case (int)tagBATTLE_ATTR.ATTR_CRIT_PERCENT:     //暴击效果
            case (int)tagBATTLE_ATTR.ATTR_EVADE_PERCENT:    //闪避效果
            case (int)tagBATTLE_ATTR.ATTR_ANTI_CRIT_PERCENT://专精效果
            case (int)tagBATTLE_ATTR.ATTR_REAL_DMG_RATE:		//真实伤害
                {
                    var dbv = AttrValue(iAID, fValue, realfmt);                    
                    if (realfmt)
                    {
                        strValue = dbv.ToString("0.00").TrimEnd('0');
                        strValue = strValue.TrimEnd('.');
                    }
                    else
                    {
                        strValue = dbv.ToString("0");
                    }
                }
                break;
            default:
                strValue = Mathf.RoundToInt(AttrValue(iAID, fValue, realfmt)).ToString();
                break;
        }
        return strValue + AttrSuffix(iAID, realfmt);
    }

    /// <summary>
    /// An unknown attribute ID logs an error and returns an empty string. The orange bonus appears
    /// only when both level and increment are positive.
    /// </summary>
    public static string AttrInfoFormat(int iAID, float fValue, int iLevel = 0, float fInc = 0.0f, bool realfmt = false)
    {
        StringBuilder strInfo = new StringBuilder();
        string buffer = string.Empty;
        if (GWord.dictAttrType.TryGetValue(iAID, out buffer))
        {
            {
                strInfo.AppendFormat("[FFEEAC]{0} +{1}[-]", UILabelEx.Get(buffer), AttrFormat(iAID, fValue, realfmt));
                if (iLevel > 0 && fInc > 0)
                {
                    strInfo.AppendFormat("[FF7F1A](+{0})[-]", AttrFormat(iAID, iLevel * fInc, realfmt));
                }
            }
        }
        else
        {
            Debug.LogError("Bad Battle Attr: " + iAID);
        }
        return strInfo.ToString();        
    }

	/// <summary>
	/// The bounds come from the forge table for the equipment's level and the attribute, using the
	/// VIP bounds for VIP players. For example, lower 10 and upper 20 give cut points 13 and 18, so
	/// 12 gets colour 2, 15 gets colour 3 and 19 gets colour 4.
	/// </summary>
	public static string ColorForgeAttr(int itemID, int iAID, float Value, bool toggleUpper = false)
	{
		// 装备锻造属性值随装备类型和品阶而变化。
        var equip = Item.GetBase(itemID);
		G_EquipForge forge = new G_EquipForge();
		EquipStructs.G_GetEquipForge(equip.iLevel, iAID, ref forge);
		float fLower = 0.0f, fUpper = 0.0f;
			if (VIPData.IsVIP())
			{
				fLower = forge.fVIPLower;
				fUpper = forge.fVIPUpper;
			}
			else
			{
				fLower = forge.fLower;
				fUpper = forge.fUpper;
			}
		float fStep = fUpper - fLower;
		float f1 = fLower + fStep * 0.3f;
		float f2 = fLower + fStep * 0.8f;
		
		string color = string.Empty;
		if (Value < f1)
		{
			color = NGUITools.EncodeColor((Color)Item.ItemQualityColor[2]);
		}
		else if (Value < f2)
		{
			color = NGUITools.EncodeColor((Color)Item.ItemQualityColor[3]);
		}
		else
		{
			color = NGUITools.EncodeColor((Color)Item.ItemQualityColor[4]);
		}

		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("[{0}]{1}[-]", color, AttrFormat(iAID, Value));

		// 附加上限部分
		if (toggleUpper)
		{
			// Optionally appends the range's upper bound in the top-tier colour, formatted without
			// real format.
			sb.AppendFormat("[{0}]({1})[-]", NGUITools.EncodeColor((Color)Item.ItemQualityColor[4]), AttrFormat(iAID, fUpper));
		}

		return sb.ToString();		
	}

    /// <summary>
    /// Produces the attribute name followed by the forge value coloured by ColorForgeAttr. An
    /// unknown ID logs an error and yields an empty string.
    /// </summary>
    public static string AttrForgeFormat(int itemID, int iAID, float Value)
    {
        StringBuilder strInfo = new StringBuilder();
        string buffer = string.Empty;
        if (GWord.dictAttrType.TryGetValue(iAID, out buffer))
        {
            {
				strInfo.AppendFormat("{0} +{1}", UILabelEx.Get(buffer), ColorForgeAttr(itemID, iAID, Value));
            }
        }
        else
        {
            Debug.LogError("Bad Battle Attr: " + iAID);
        }
        return strInfo.ToString();
    }

	/// <summary>
	/// Applies the same 0.3 and 0.8 cut points directly to a weight. For example, 0.5 picks quality
	/// colour 3.
	/// </summary>
	public static string ColorElm(float f)
	{
		string clrNum = string.Empty;
		if (f < 0.3f)
		{
			clrNum = NGUITools.EncodeColor((Color)Item.ItemQualityColor[2]);
		}
		else if (f < 0.8f)
		{
			clrNum = NGUITools.EncodeColor((Color)Item.ItemQualityColor[3]);
		}
		else
		{
			clrNum = NGUITools.EncodeColor((Color)Item.ItemQualityColor[4]);
		}
		return clrNum;
	}
	
}
