/*
 * Item slot component plus static helpers for item config lookups, prices, display names and
 * tooltips. The static getters read config records from ScriptInfo, and the player-data getters
 * fill empty arrays when the record's key is 0. Init builds the slot display from config: the
 * icon, a border chosen by type, a level number for elements, gems and pet skills, and a count
 * label whose form depends on stack size and the open window. Use and Sell branch on item type and
 * player state to show toasts, dialogs or windows, or to send SendUseItem or SendSellItem through
 * MasterMessage. The name helpers wrap text in NGUI colour tags chosen by quality.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class Item : Obj<CMD_G_ItemData>
{
    public const float itemWidth = 60f;
    public const float itemHeight = 60f; 
    
    public enum Quality 
    {
        POOR = 0, //灰
        COMMON = 1, //白
        UNCOMMON = 2,
        RARE = 3,
        EPIC = 4,
    };

    // 道具类型 G_ItemBase.iTID: 值取自用到它的代码(ItemDefine.ITEM_TYPE_*, ItemTip, ElmWndPower, PetData, MasterSmithing, ChangeName)
    public enum Type
    {
        DESIGN = 1,         //图纸
        MATERIAL = 3,       //材料(杂项)
        EQUIPMENT = 4,      //装备
        GEM = 5,            //宝石
        CHEST = 6,          //宝箱
        COLOR = 8,          //染色(ItemTip 不给 8、11 使用按钮, Use 拒绝这两类)
        ELEMENT = 9,        //纹章
        ELM_SOUL = 10,      //微粒
        GROW_UP = 11,       //成长
        FUMO = 12,          //附魔(领域道具)
        FIRECRACKER = 14,   //鞭炮
        PET_SKILL = 15,     //宠物技能书
        PET_EGG = 16,       //宠物蛋
        RENAME_CARD = 17,   //改名卡
        NAME_DYE = 18,      //战队改名卡(ChangeName: 18 改战队名)
        PET_SLOT = 19,      //宠物装备
        PIE = 20,           //月饼
        PET_CHIP = 21,      //宠物碎片(ItemTip: 1 和 21 合成)
    }

    /// <summary>
    /// Maps quality 0 to 4 to a border sprite name; POOR and COMMON share one entry.
    /// </summary>
    public static readonly XMap<int, string> ItemQualityBorder = new XMap<int, string>() 
    { 
        { (int)Quality.POOR, "gd_344" }, 
        { (int)Quality.COMMON, "gd_344" }, 
        { (int)Quality.UNCOMMON, "gd_345" }, 
        { (int)Quality.RARE, "gd_346" }, 
        { (int)Quality.EPIC, "gd_347" } 
    };

    /// <summary>
    /// Border variant that Init uses for elements, element souls and any item shown while a
    /// LotteryActivitiesPanel is the master window.
    /// </summary>
    public static readonly XMap<int, string> ElmQualityBorder = new XMap<int, string>() 
    { 
        { (int)Quality.POOR, "win_yuanbaidi" }, 
        { (int)Quality.COMMON, "win_yuanbaidi" }, 
        { (int)Quality.UNCOMMON, "win_yuanlandi" }, 
        { (int)Quality.RARE, "win_yuanzidi" }, 
        { (int)Quality.EPIC, "win_yuanchendi" } 
    };

    /// <summary>
    /// Colours are stored as object, so ColorValue, ColorName and QuoteName cast them back to
    /// Color.
    /// </summary>
    public static readonly XMap<int, object> ItemQualityColor = new XMap<int, object>() 
    { 
        { (int)Quality.POOR, NGUIMath.HexToColor(0xD3D3D3FFu) }, 
        { (int)Quality.COMMON, NGUIMath.HexToColor(0xFFF2C5FFu) }, 
        { (int)Quality.UNCOMMON, (object)NGUIMath.HexToColor(0x0068E9FFu) }, 
        { (int)Quality.RARE, NGUIMath.HexToColor(0xD501ABFFu) }, 
        { (int)Quality.EPIC, NGUIMath.HexToColor(0xDD5402FFu) } 
    };

    /// <summary>
    /// Index 0 is empty, so index n gives numeral n up to 12; for example, liRomanNum[4] is "IV".
    /// </summary>
    public static readonly List<string> liRomanNum = new List<string>() { string.Empty, "I", "II","III","IV","V","VI","VII","VIII","IX","X","XI","XII" };

    public UISprite spIcon;
    public UILabel lbCnt;
    public UISprite spBorder;
    public Number numLevel;
    
    // Use this for initialization
    void Start()
    {        
        
    }

    /// <summary>
    /// Clears the extra data through the field, so no Refresh is triggered.
    /// </summary>
    void Restart()
    {
        mExtra = null;
    }

    // Update is called once per frame
    void Update()
    {
    }

    System.ValueType mExtra;
    /// <summary>
    /// Extra Data, maybe pre format as custum Data, and you need know
    /// </summary>
    public System.ValueType ExtraData {set { mExtra = value; Refresh(); } get { return mExtra; } }

    /// <summary>
    /// These config properties look the record up again on every read. For a missing ID they log an
    /// error and return a default-constructed record.
    /// </summary>
    public G_ItemBase Base
    {
        get { return GetBase(mData.iID); }
    }

    public G_ItemGem Gem
    {
        get { return GetGem(mData.iID); }
    }

    public G_ItemDesign Design
    {
        get { return GetDesign(mData.iID); }
    }

    public G_Equipment Equip
    {
        get { return GetEquip(mData.iID); }
    }

    /// <summary>
    /// The level comes from the player's equipment record for Data.key; for non-equipment,
    /// CalcSellPrice ignores it.
    /// </summary>
    public int SellPrice
    {
        get { return CalcSellPrice(mData.iID, GetEquipData(Data.key).iLevel); }
    }

    public int SmithingPrice
    {
        get { return CalcSmithingPrice(mData.iID, GetEquipData(Data.key).iLevel); }
    }

    public int SmithingPropNum
    {
        get { return CalcSmithingPropNum(mData.iID, GetEquipData(Data.key).iLevel); }
    }

    /// <summary>
    /// Never reports failure to the caller: a missing ID logs an error and yields a new record, so
    /// callers such as Init check iID != 0 instead.
    /// </summary>
    static public G_ItemBase GetBase(int id)
    {
        G_ItemBase itBase = new G_ItemBase();
        if (!ScriptInfo.GetItemBase(id, ref itBase))
        {
            Debug.LogError("GetItemBase Fail! Item of ID<" + id + "> NOT found!");
        }
        return itBase;
    }

    static public G_ItemGem GetGem(int id)
    {
        G_ItemGem gem = new G_ItemGem();
        if (!ScriptInfo.GetItemGem(id, ref gem))
        {
            Debug.LogError("GetItemGem Fail! Item of ID<" + id + "> NOT found!");
        }
        return gem;
    }

    static public G_ItemDesign GetDesign(int id)
    {
        G_ItemDesign design = new G_ItemDesign();
        if (!ScriptInfo.GetItemDesign(id, ref design))
        {
            Debug.LogError("GetItemDesign Fail! Item of ID<" + id + "> NOT found!");
        }
        return design;
    }

    static public G_Equipment GetEquip(int id)
    {
        G_Equipment equip = new G_Equipment();
        if (!ScriptInfo.GetEquipment(id, ref equip))
        {
            Debug.LogError("GetEquipment Fail! Item of ID<" + id + "> NOT found!");
        }
        return equip;
    }

    /// <summary>
    /// 必须装备数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    static public CMD_G_EquipData GetEquipData(uint key)
    {
        CMD_G_EquipData data = PlayerData.MyData.GetData<CMD_G_EquipData>((int)DATA_ID.PLAYER_INT_EQUIP, key);
        if (data.key == 0)
        {
            data.Gem = new int[6];
            data.Forge = new CMD_G_Forge[2];
        }

        return data;
    }

    /// <summary>
    /// 必须属性
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    static public CMD_G_ElmAttr GetElmAttrData(uint key)
    {
        CMD_G_ElmAttr data = PlayerData.MyData.GetData<CMD_G_ElmAttr>((int)DATA_ID.PLAYER_INT_ELM_ATTR, key);
        if (data.key == 0)
        {
            data.attrs = new float[2];
        }

        return data;
    }

    /// <summary>
    /// Equipment and pet slots scale the base price by level through G_GetItemSell with the two
    /// gold coefficients. Every other type returns iSellPrice unchanged, and Sell treats a negative
    /// value as unsellable.
    /// </summary>
    static public int CalcSellPrice(int id, int level)
    {
        int itemSell = 0;
        G_ItemBase itBase = GetBase(id);
        if (itBase.iTID == (int)Type.EQUIPMENT || itBase.iTID == (int)Type.PET_SLOT)
        {
            G_Equipment equip = GetEquip(id);
            itemSell = ScriptMethod.G_GetItemSell(itBase.iSellPrice, level, equip.fGoldCoefficient1, equip.fGoldCoefficient2);
        }
        else
        {
            itemSell = itBase.iSellPrice;
        }
        return itemSell;
    }

    /// <summary>
    /// Returns the negated strengthen gold from G_GetItemStrengthenGold. Non-equipment logs an
    /// error and returns 0.
    /// </summary>
    static public int CalcSmithingPrice(int id, int level)
    {
        int itemPrice = 0;
        G_ItemBase itBase = GetBase(id);
        if (itBase.iTID == (int)Type.EQUIPMENT || itBase.iTID == (int)Type.PET_SLOT)
        {
            G_Equipment equip = GetEquip(id);
            itemPrice = -ScriptMethod.G_GetItemStrengthenGold(level, equip.fGoldCoefficient1, equip.fGoldCoefficient2);
        }
        else
        {
            Debug.LogError("Not an Equipment!!");
        }
        return itemPrice;
    }

    /// <summary>
    /// Returns the negated equipment iCount. Non-equipment logs an error and returns 0.
    /// </summary>
    static public int CalcSmithingPropNum(int id, int level)
    {
        int itemPrice = 0;
        G_ItemBase itBase = GetBase(id);
        if (itBase.iTID == (int)Type.EQUIPMENT || itBase.iTID == (int)Type.PET_SLOT)
        {
            G_Equipment equip = GetEquip(id);
            itemPrice = -equip.iCount;
        }
        else
        {
            Debug.LogError("Not an Equipment!!");
        }
        return itemPrice;
    }

    /// <summary>
    /// Base init runs first so Data and mData hold the new item before Base is read. A config
    /// record with iID 0 destroys this game object instead of drawing it.
    /// </summary>
    public override void Init(CMD_G_ItemData data)
    {
        base.Init(data);

        G_ItemBase itBase = Base;
        if (itBase.iID != 0)
        {
            // The icon name is read before the atlas request, so the callback only assigns it.
            string strIcon = Converter.Bytes2String(itBase.szIcon);
            {
                AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem", spIcon, (atlas, sp) =>
                {
                        sp.spriteName = strIcon;
                        sp.MakePixelPerfect();
                });
            }

            AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", spBorder);

            //元素
            if (itBase.iTID == (int)Type.ELEMENT
                || itBase.iTID == (int)Type.ELM_SOUL
                || MasterWnd.Wnd is LotteryActivitiesPanel
                )
            {
                spBorder.spriteName = ElmQualityBorder[itBase.iQuality];
                if (numLevel)
                {
                    CMD_G_ElmAttr attr = new CMD_G_ElmAttr();
                    if (itBase.iTID == (int)Type.ELEMENT)
                    {
                        // ExtraData takes priority over the player's stored element attributes.
                        attr = (ExtraData != null ? (CMD_G_ElmAttr)ExtraData : GetElmAttrData(Data.key));
                    }

                    if (attr.iLevel > 0)
                    {
                        // The element level is drawn centred below the icon, with the "{lv}" token
                        // in front of the number.
                        numLevel.cachedTransform.localPosition = new Vector3(0, -20, -5);
                        numLevel.align = Number.ALIGN.MIDDLE;
                        numLevel.preffix = "txt_6_";
                        numLevel.SetValue("{lv}" + attr.iLevel);
                    }
                    else
                    {
                        numLevel.ClearnNum();
                    }
                }
            }
            else
            {
                spBorder.spriteName = ItemQualityBorder[itBase.iQuality];

                // Gems use their configured level, and pet skill books use the grade of the skill
                // named by iEquipSkill. A level of 0 clears the number.
                int nLevel = 0;
                if (itBase.iTID == (int)Type.GEM)
                {
                    G_ItemGem gem = GetGem(itBase.iID);
                    nLevel = gem.iLevel;

                }
                else if (itBase.iTID == (int)Type.PET_SKILL)
                {
                    G_PetSkill pskill = new G_PetSkill();
                    ScriptInfo.GetPetSkill(itBase.iEquipSkill, ref pskill);
                    nLevel = PetStruct.GetPetSkillGrade(pskill.iID);
                }

                if (nLevel != 0 && numLevel)
                {
                    // Drawn at the top left as a Roman numeral, so gem level 2 shows "II".
                    numLevel.cachedTransform.localPosition = new Vector3(-25, 20, -5);
                    numLevel.align = Number.ALIGN.LEFT;
                    numLevel.split = new Vector2(-3, -3);
                    numLevel.preffix = "txt_";

                    numLevel.SetValue(liRomanNum[nLevel]);
                }
                else if (numLevel) { numLevel.ClearnNum(); }
            }

            spBorder.MakePixelPerfect();

            string strClr = string.Empty;
            // The count is hidden for non-stackable items (iStackNum 1), a negative count or a
            // negative index. With a stack size of 99 and a count of 120, it shows in red inside
            // MasterItem or ElmWndPower and as plain "120" elsewhere.
            if (itBase.iStackNum == 1 || (Data.iCount < 0) || Data.iIndex < 0)
            {
                strClr = string.Empty;
            }
            else if (Data.iCount > itBase.iStackNum && (MasterWnd.Wnd is MasterItem || MasterWnd.Wnd is ElmWndPower))
            {
                strClr = "[FF0000]" + Data.iCount + "[-]";
            }
            else
            {
                strClr = string.Empty + Data.iCount;
            }


            // Counts are hidden inside an ItemTip. Under a ShopSlot parent, a zero count greys the
            // icon and any other count restores white; this reads cachedTransform.parent, so the
            // slot must have a parent.
            if (NGUITools.FindInParents<ItemTip>(gameObject))
            {
                lbCnt.text = string.Empty;
            }
            else
            {
                lbCnt.text = strClr;
                if (cachedTransform.parent.GetComponent<ShopSlot>() && Data.iCount == 0)
                {
                    spIcon.color = UnityEngine.Color.grey;
                }
                else
                {
                    spIcon.color = UnityEngine.Color.white;
                }
            }
        }
        else
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Redraws from the current Data; ExtraData and SetIndex changes show up only after this runs.
    /// </summary>
    public void Refresh()
    {
        Init(Data);
    }

    /// <summary>
    /// Changes only the stored index, without a redraw.
    /// </summary>
    public void SetIndex(int index)
    {
        mData.iIndex = index;
    }

    /// <summary>
    /// Checks run in this order: blocked types, then the lord level (chests exempt), then the class
    /// (iClass 0 fits any), then the per-type handling below. The first failing check shows a toast
    /// and nothing else runs.
    /// </summary>
    public void Use(int nCnt = 0)
    {
        G_ItemBase itBase = Base;
        if (itBase.iTID == (int)Type.GROW_UP 	//辅助石
        || itBase.iTID == (int)Type.COLOR) 		//染料
        {
            UnityEngine.Debug.Log("该类型的道具无法使用");
            return;
        }

        if (itBase.iLevel > TownMain.MasterInfo.iGrade && itBase.iTID != (int)Type.CHEST)//领主等级过低
        {
            Toast.Show("需要领主等级达到" + itBase.iLevel, null, "DynamicPrefabs/UIToast/Toast");
        }
        else if (itBase.iClass != 0 && itBase.iClass != TownMain.MasterInfo.iOccupation)
        {
            Toast.Show("职业需求不符合", null, "DynamicPrefabs/UIToast/Toast");
        }
        else if (itBase.iTID == (int)Item.Type.DESIGN || itBase.iTID == (int)Item.Type.MATERIAL || itBase.iTID == (int)Item.Type.PET_CHIP)
        {
            if (MainUI.GetFunc(MainUI.FUNC.Design))
            {
                MasterWnd.Create("WndDesign", null, (go) =>
                {
                    EquipDesignWnd namePanel = go.GetComponent<EquipDesignWnd>();
                    namePanel.AutoSelected = itBase.iID;
                });
            }
            else
            {
                Toast.Show("您还未开启合成功能", null, "DynamicPrefabs/UIToast/Toast");
            }
        }
        else if (itBase.iTID == (int)Type.GEM)
        {
            G_ItemChip chip = new G_ItemChip();
            // A gem with a chip record whose iItemID is non-zero opens the design window with this
            // item preselected, provided the design function is unlocked. Without such a record,
            // the toast says it is already the top gem.
            if (ScriptInfo.G_GetItemChip(itBase.iID, ref chip) != 0 && chip.iItemID != 0)
            {
                if (MainUI.GetFunc(MainUI.FUNC.Design))
                {
                    MasterWnd.Create("WndDesign", null, (go) =>
                    {                        
                        EquipDesignWnd namePanel = go.GetComponent<EquipDesignWnd>();
                        namePanel.AutoSelected = itBase.iID;                        
                    });
                }
                else
                {
                    Toast.Show("您还未开启合成功能", null, "DynamicPrefabs/UIToast/Toast");
                }
                return;
            }
            Toast.Show("已经是最高级的宝石", null, "DynamicPrefabs/UIToast/Toast");
        }
        else if (itBase.iTID == (int)Type.ELEMENT)//元素吞噬
        {
            // Acts only while the master window is an ElmWndPower; elsewhere nothing happens.
            ElmWndPower elm = MasterWnd.Wnd as ElmWndPower;
            if (elm)
            {
                elm.EnterEatMode(this);
            }
        }
        else if (itBase.iTID == (int)Type.CHEST)
        {
            G_ItemChest itemChest = new G_ItemChest();
            if (ScriptInfo.G_GetItemChest(itBase.iID, ref itemChest) != 0 && itemChest.iID != 0)
            {
                // Requires at least iMaxGoods empty slots, as counted by CalcEmptySlot(100); with
                // 3 needed and 2 free, a toast blocks opening.
                int nEmpty = MasterItem.CalcEmptySlot(100);
                if (nEmpty < itemChest.iMaxGoods)
                {
                    Toast.Show(string.Format("开启此宝箱最少需要{0}个格子！", itemChest.iMaxGoods), null, "DynamicPrefabs/UIToast/Toast");
                }
                else
                {
                    int[] ids = new int[2];
                    ids[0] = itemChest.iGoods1;
                    ids[1] = itemChest.iGoods2;
                    List<TeamItem> vecItem = ItemStructs.GetMustDrop(ids);
                    //宝箱内含有必给物品
                    if (vecItem.Count > 0)
                    {
                        // A ChestTip listing the guaranteed drops is shown only when a master
                        // window exists. It sends SendUseItem when confirmed, and without a master
                        // window nothing is sent.
                        if (MasterWnd.Wnd != null)
                        {
                            CMD_G_ItemData useData = Data;
                            useData.iCount = 1;
                            ChestTip.Create(MasterWnd.Wnd.gameObject, vecItem, itemChest.stRes, MasterMessage.Instance.gameObject, "SendUseItem",
                                useData, (go) =>
                            {
                                ChestTip tip = go.GetComponent<ChestTip>();
                                tip.SetTitle("[FFC104]"+UILabelEx.Get(Converter.RealTrim(itBase.szName))+"[-]", "领取");
                                tip.transform.localPosition = new UnityEngine.Vector3(0, 30, -40);
                            });
                        }
                    }
                    else
                    {
                        CMD_G_ItemData useData = Data;
                        useData.iCount = 1;
                        MasterMessage.Send("SendUseItem", useData);
                    }
                }
            }
        }
        else if (itBase.iTID == (int)Type.FUMO)
        {
            G_ItemEffect itemEffect = new G_ItemEffect();
            ItemStructs.GetItemEffect(itBase.iID, ref itemEffect);

            // iObject packs two digits, so 23 gives type 2 and pos 3. CheckLimit returning -1
            // blocks use, a positive result asks for confirmation first, and 0 sends the use at
            // once.
            int type = itemEffect.iObject / 10;
            int pos = itemEffect.iObject % 10;
            int ret = EnchantEntry.CheckLimit(type, pos, itemEffect.iLimit);
            if (ret == -1)
            {
                Toast.Show(UILabelEx.Get("条件不足，无法使用该道具"), null, "DynamicPrefabs/UIToast/Toast");
            }
            else if (ret > 0)
            {
                CMD_G_ItemData useData = Data;
                useData.iCount = 1;
                string strAsk = "提示&您有几项附魔属性没有达到条件，可能无法升级，是否任然使用该道具?";
                MessageBox.Show(MessageBox.MB.YN,
                                         UILabelEx.Get(strAsk),
                                         MasterMessage.Instance.gameObject,
                                         "SendUseItem",
                                         useData);
            }
            else//使用附魔魔杖
            {
                CMD_G_ItemData useData = Data;
                useData.iCount = 1;
                MasterMessage.Send("SendUseItem", useData);
            }
        }
        else if (itBase.iTID == (int)Type.PET_SKILL)
        {
            //宠物技能
            G_ItemChip chip = new G_ItemChip();
            // Same chip rule as gems: an upgrade path opens the design window, and none shows the
            // top-skill toast.
            if (ScriptInfo.G_GetItemChip(itBase.iID, ref chip) != 0 && chip.iItemID != 0)
            {
                if (MainUI.GetFunc(MainUI.FUNC.Design))
                {
                    MasterWnd.Create("WndDesign", null, (go) =>
                    {
                        EquipDesignWnd namePanel = go.GetComponent<EquipDesignWnd>();
                        namePanel.AutoSelected = itBase.iID;
                    });
                }
                else
                {
                    Toast.Show("您还未开启合成功能", null, "DynamicPrefabs/UIToast/Toast");
                }
                return;
            }

            Toast.Show("已经是最高级的技能", null, "DynamicPrefabs/UIToast/Toast");
        }
        else if (itBase.iTID == (int)Type.RENAME_CARD)
        {
            // Both rename types pass their type ID, which ChangeName uses to tell them apart.
            ChangeName.Show(NGUITools.FindInParents<BagSlot>(gameObject), itBase.iTID);
        }
        else if (itBase.iTID == (int)Type.NAME_DYE)
        {
            ChangeName.Show(NGUITools.FindInParents<BagSlot>(gameObject), itBase.iTID);
        }
        else if (itBase.iTID == (int)Type.PET_EGG)
        {
            //宠物蛋以外形的ID区分宠物
            if (PetData.myData.IsPetExist(itBase.iEquipSkill))
            {
                Toast.Show("已经存在相同的幻化形象", null, "DynamicPrefabs/UIToast/Toast");
            }
            else
            {
                CMD_G_ItemData useData = Data;
                useData.iCount = 1;
                MasterMessage.Send("SendUseItem", useData);
            }
        }
        else if (itBase.iTID == (int)Type.PET_SLOT)
        {
            // Inside WndPet this opens the equipment window for the selected slot. Elsewhere a pet
            // must exist before the use is sent.
            if (MasterWnd.Wnd is WndPet)
            {
                WndPetEqupment.Create(PetData.myData.m_SelectEqupmentSlotID);
            }
            else
            {
                if (PetData.myData.petInfo.iPetID == 0)
                {
                    Toast.Show("你还没有宠物", null, "DynamicPrefabs/UIToast/Toast");
                }
                else
                {
                    CMD_G_ItemData useData = Data;
                    useData.iCount = 1;
                    MasterMessage.Send("SendUseItem", useData);
                }
            }
        }
        else if (Data.iCount == 1 || nCnt == 1 || itBase.iTID == (int)Type.CHEST
            || itBase.iTID == (int)Type.PIE ||itBase.iTID == (int)Type.FIRECRACKER)
        {
            CMD_G_ItemData useData = Data;
            useData.iCount = 1;
            //发送道具使用消息
            MasterMessage.Send("SendUseItem", useData);
        }
        else //弹出物品使用数量对话框
        {
            UseDialog.Show(NGUITools.FindInParents<BagSlot>(gameObject));
        }
    }

    /// <summary>
    /// Checks run in this order: a negative price makes the item unsellable, socketed equipment
    /// asks for confirmation, then the gold cap, single items and stacks are handled in turn.
    /// </summary>
    public void Sell()
    {
        G_ItemBase itBase = Base;

        if (itBase.iSellPrice < 0)
        {
            Toast.Show("该道具无法出售", null, "DynamicPrefabs/UIToast/Toast");
            return;
        }
        else if (itBase.iTID == (int)Type.EQUIPMENT)
        {
            string strAsk = string.Empty;

            {
                // Equipment with any non-zero gem slot asks for confirmation naming the item and
                // returns early, so the gold-cap check below is skipped for it.
                CMD_G_EquipData data = GetEquipData(Data.key);
                if (data.key != 0)
                {
                    for (int i = 0; i < data.Gem.Length; i++)
                    {
                        if (data.Gem[i] != 0)
                        {
                            strAsk += "\n装备镶嵌有符文";
                            break;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(strAsk))
                {
                    strAsk += "\n[FF0000]确认要出售吗？[-]";
                    MessageBox.Show(MessageBox.MB.YN, "出售装备&" + ColorName(ref itBase) + strAsk, MasterMessage.Instance.gameObject, "SendSellItem", Data);
                    return;
                }
            }
        }

        int nGold = TownMain.GetMasterInfo().iGold;
        G_ValueRange goldRange = new G_ValueRange();
        ScriptInfo.GetValueRange(1, ref goldRange);

        // Compares current gold plus the base iSellPrice with the maximum of value range record 1.
        // Going over still sells, but only after a confirm box.
        if (nGold + itBase.iSellPrice > goldRange.fMaxVal)//得到金币超出上限
        {
            MessageBox.Show(MessageBox.MB.CONFIRM, UILabelEx.Get("超出金币上限，出售该物品将损失部分金币。"), MasterMessage.Instance.gameObject, "SendSellItem", Data);
        }
        else if (Data.iCount == 1)
        {
            // A single item below RARE quality is sold at once; RARE and above asks first. Larger
            // stacks open BuyDialog on the parent slot.
            if (itBase.iQuality < (int)Item.Quality.RARE)
            {
                MasterMessage.Send("SendSellItem", Data);
            }
            else
            {
                MessageBox.Show(MessageBox.MB.YN, UILabelEx.Get("出售稀有道具&是否要出售") + " " + ColorName(ref itBase) + "?", MasterMessage.Instance.gameObject, "SendSellItem", Data);
            }
        }
        else //弹出物品出售数量对话框
        {               
            BuyDialog.Show(cachedTransform.parent.GetComponent<Slot<Item, CMD_G_ItemData>>());
        }
    }   
         

    /// <summary>
    /// Only an element can eat, and any element soul is accepted. An item whose marrow has a
    /// negative iBaseExp is refused. Across qualities, the eater must be at least as high, so RARE
    /// can eat UNCOMMON but UNCOMMON cannot eat RARE, and equal qualities pass.
    /// </summary>
    public bool TryEat(Item elm)
    {
        G_ItemBase itSelf = Base;
        if (itSelf.iTID != (int)Item.Type.ELEMENT)
        {
            return false;
        }

        G_ItemBase itBase = elm.Base;
        if (itBase.iTID == (int)Item.Type.ELM_SOUL)
        {
            return true;
        }

        G_ElmMarrow marrow = ElmPowerStructs.GetElmMarrow(itBase.iID);
        if(marrow.iBaseExp < 0)
        {
            return false;
        }

        if (itSelf.iQuality != itBase.iQuality)
        {
            return itSelf.iQuality >= itBase.iQuality;
        }

        return true;
    }

    /// <summary>
    /// The parent defaults to Unit.goTemp and the anchor to this transform. Equipment and pet slots
    /// pass Equip.iEID as the comparison role only when bComp is set and the item's index differs
    /// from it; otherwise they pass 0.
    /// </summary>
    public void ToolTip(GameObject parent, Transform transObj = null, bool bComp = false)
    {
        if (parent == null)
        {
            parent = goTemp;
        }
        if (transObj == null)
        {
            transObj = transform;
        }
        AssetBundleLoader.DelegateAdded onCreate = (go) =>
        {
            BaseTip.AdjustPosition(go.transform, transObj);
        };

        G_ItemBase itBase = Base;
        switch (itBase.iTID)
        {
            case (int)Item.Type.EQUIPMENT:
            case (int)Item.Type.PET_SLOT:
                int roleID = Equip.iEID;
                if (!bComp || Data.iIndex == roleID)
                {
                    roleID = 0;
                }
                EquipmentTip.Show(parent, roleID, this, onCreate);
                break;

            case (int)Item.Type.ELEMENT:
            case (int)Item.Type.ELM_SOUL:
                ElmTip.Show(parent, this, onCreate);
                break;

            default:
                ItemTip.Show(parent, this, onCreate);
                break;
        }
    }

    /// <summary>
    /// Requires a parent and only logs a warning without one. Unlike the instance version, only
    /// EQUIPMENT gets the equipment tip here, and an ID missing from config logs an error.
    /// </summary>
    static public void ToolTip(GameObject parent, GameObject goItem, int itemID)
    {
        if (parent == null)
        {
            Debug.LogWarning("Parent GameObject for Tip isn't EXIST!");
            return;
        }


        AssetBundleLoader.DelegateAdded onCreate = (go) =>
        {
            BaseTip.AdjustPosition(go.transform, goItem.transform);
        };


        G_ItemBase itBase = new G_ItemBase();
        if (ScriptInfo.GetItemBase(itemID, ref itBase))
        {
            if (itBase.iTID == (int)Item.Type.EQUIPMENT)
            {
                EquipmentTip.Show(parent, itemID, onCreate);
            }
            else
            {
                ItemTip.Show(parent, itemID, onCreate);
            }
        }
        else
        {
            Debug.LogError("Item [" + itemID + "] not found in config!");
        }
    }

    /// <summary>
    /// Both branches start with the localized ID string and the quality-coloured name. A positive
    /// level is appended in green, as "+level" for normal items and on a new line with a localized
    /// level word for elements.
    /// </summary>
    public static void InitName(UILabel label, ref G_ItemBase itBase, int level = 0)
    {
        if (itBase.iTID != (int)Type.ELEMENT)
        {
            label.text = UILabelEx.Get(GlobalMethod.getIDStr(itBase.iID)) + ColorName(ref itBase);
            if (level > 0)
            {
                label.text += "[00FF00]+" + level + "[-]";
            }
        }
        else
        {
            label.text = UILabelEx.Get(GlobalMethod.getIDStr(itBase.iID)) + ColorName(ref itBase);
            if (level > 0)
            {
                label.text += "[00FF00]\n" + level + UILabelEx.Get("级") + "[-]";
            }
        }

    }


    /// <summary>
    /// Returns only the opening colour tag; the caller must close it with [-].
    /// </summary>
    public static string ColorValue(ref G_ItemBase itBase)
    {
        return string.Format("[{0}]", NGUITools.EncodeColor((UnityEngine.Color)Item.ItemQualityColor[itBase.iQuality]));
    }

    /// <summary>
    /// Trims the name, cuts it to nCut with CutHanString, localizes it and wraps it in the quality
    /// colour.
    /// </summary>
    public static string ColorName(ref G_ItemBase itBase, int nCut = int.MaxValue)
    {        
        return string.Format("[{0}]{1}[-]", NGUITools.EncodeColor((UnityEngine.Color)Item.ItemQualityColor[itBase.iQuality]), UILabelEx.Get(GlobalMethod.CutHanString(Converter.RealTrim(ref itBase.szName), nCut)));
    }

    public static string ColorName(int itemID, int nCut = int.MaxValue)
    {
        G_ItemBase itBase = Item.GetBase(itemID);
        return ColorName(ref itBase, nCut);
    }

    /// <summary>
    /// Puts the name in brackets inside the quality colour. A positive Count is appended after the
    /// closing tag, so Count 3 adds "x3".
    /// </summary>
    public static string QuoteName(ref G_ItemBase itBase, int Count = 0)
    {
        string strClr = NGUITools.EncodeColor((UnityEngine.Color)Item.ItemQualityColor[itBase.iQuality]);
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.AppendFormat("[{0}] [{1}] [-]", strClr, UILabelEx.Get(Converter.RealTrim(ref itBase.szName)));
        if (Count > 0)
        {
            strBuilder.Append('x').Append(Count.ToString());
        }

        return strBuilder.ToString();
    }

    public static string QuoteName(int itemID, int Count = 0)
    {
        G_ItemBase itBase = Item.GetBase(itemID);
        return QuoteName(ref itBase, Count);
    }

    public static string ColorDesc(string strDesc)
    {
        //E6C35C
        return "[E6C35C]" + UILabelEx.Get(strDesc) + "[-]";
    }
}
