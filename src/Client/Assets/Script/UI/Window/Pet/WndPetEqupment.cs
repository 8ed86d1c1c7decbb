/*
 * Shows the item in one pet equipment slot next to a paged grid of every pet-equipment item in the
 * bag, and lets the player use a clicked bag item. Create stores the slot ID in PetData before
 * opening, and slotID reads it back. InitDisplay refreshes the equipped side through SkillInit and
 * rebuilds the grid through UpgradeItemInit, while UpdateDisplay applies partial updates by
 * payload type. Grid slots are named after the bag index they hold, or 0 when empty, and ItemClick
 * and SearchItemSlot depend on those names.
 */
using UnityEngine;

public class WndPetEqupment : MasterWnd
{
    /// <summary>
    /// 5 columns by 4 rows give the 20 slots per page used by AsignSlot and UpgradeItemInit.
    /// </summary>
    private const int slotCols = 5;
    private const int slotRows = 4;

    public UISprite m_spIcon;
    public UILabel m_lbName;
    public UILabel m_lbInfo;
    public GameObject m_btChange;
    public GameObject m_goItems;


    private int selectItemID = 0;
    private int slotNum;
    private UISwitchablePanel switchablPanel;
    public BagSlot m_EquipmentSlot;

    /// <summary>
    /// Filled slots keyed by grid position, not by bag index.
    /// </summary>
    public XMap<int, BagSlot> slotList = new XMap<int, BagSlot>();

    /// <summary>
    /// Buffer for the equipped item, refilled by SkillInit and InfoTxt on each call.
    /// </summary>
    private CMD_G_ItemData m_ItemData = new CMD_G_ItemData();

    private int slotID
    {
        get
        {
            return PetData.myData.m_SelectEqupmentSlotID;
        }
    }

    void Awake()
    {
        switchablPanel = m_goItems.GetComponent<UISwitchablePanel>();
        switchablPanel.onSwitchFinished = null;

        if (Unit.goTemp == null)
        {
            Unit.CreateSubPanel(gameObject);
        }
    }

    void Start()
    {
        GlobalMethod.RegistObjectMessage(m_btChange, gameObject, "ButtonChange", UIButtonMessage.Trigger.OnClick, true);
    }
    void Update()
    {

    }
    /// <summary>
    /// Bag index of the last clicked grid slot, parsed from its name; 0 before any click or after
    /// clicking an empty slot.
    /// </summary>
    int selectSlotID = 0;
    protected override System.Collections.IEnumerator InitDisplay()
    {
        SkillInit();
        UpgradeItemInit();
        yield return 1;
    }

    public override void UpdateDisplay(object obj)
    {
        // A null payload means a full refresh; the other payloads update only the part they carry.
        if (obj == null)
        {
            StartCoroutine(InitDisplay());
        }
        else if (obj is CMD_G_PetSkillEquipReturn)
        {
            SkillInit();
        }
        else if (obj is CMD_G_ItemData)
        {
            BagItemUpdate((CMD_G_ItemData)obj);
        }
        else if (obj is CMD_G_ItemData[])
        {
            // Element 0 is a bag item and element 1 the newly equipped item, so the array must
            // hold at least two entries.
            BagItemUpdate(((CMD_G_ItemData[])obj)[0]);
            m_EquipmentSlot.AddObj(((CMD_G_ItemData[])obj)[1]);
        }
        // Runs after every payload so the description matches the equipped item.
        InfoTxt();
    }

    void BagItemUpdate(CMD_G_ItemData data)
    {
        Debug.Log("物品Id = " + data.iID + ", index = " + data.iIndex + ", num=" + data.iCount);

        // The slot is found by name; null means that index is not in the grid and nothing changes.
        BagSlot slot = SearchItemSlot(data.iIndex);

        if (slot != null)
        {
            slot.AddObj(data);
            if (data.iCount == 0)
            {
                // Renaming to 0 makes the slot count as empty for ItemClick and SearchItemSlot.
                slot.gameObject.name = "0";
            }
        }
    }

    public void SetEquipmentSlot(CMD_G_ItemData itemData)
    {
        m_EquipmentSlot.AddObj(itemData);
    }

    void SkillInit()
    {
        // The return value is ignored; an iID of 0 is treated as an empty equipment slot.
        MasterItem.SearchItemData(slotID, ref m_ItemData);

        if (m_ItemData.iID != 0)
        {
            InfoTxt();
            var itemData = new CMD_G_ItemData();
            if (MasterItem.SearchItemData(PetData.myData.m_SelectEqupmentSlotID, ref itemData) > 0)
                m_EquipmentSlot.AddObj(itemData);
        }

        var items = PetData.GetItemByType(ScriptInfo.ITEM_TYPE_EQUIPMENT_PET);

        // Keeps the change button enabled only while the last clicked index is still a
        // pet-equipment item in the bag.
        GlobalMethod.SetColliderEnable(m_btChange, items.ContainsKey(selectSlotID), true);
    }

    void InfoTxt()
    {
        MasterItem.SearchItemData(slotID, ref m_ItemData);

        // An empty equipment slot clears the description.
        if(m_ItemData.iID == 0)
        {
            m_lbInfo.text = string.Empty;
            return;
        }

        var itemBase = new G_ItemBase();
        ScriptInfo.GetItemBase(m_ItemData.iID, ref itemBase);

        var itemEquipment = new G_Equipment();
        ScriptInfo.GetEquipment(m_ItemData.iID, ref itemEquipment);

        var item = Item.GetEquipData(m_ItemData.key);
        // Upgrade level 3 adds the suffix +3; level 0 adds nothing.
        string upLevelText = item.iLevel > 0 ? ("+" + item.iLevel) : string.Empty;

        m_lbInfo.text = ChatInput.BytesToString(itemBase.szName) + upLevelText + "\n\n" + ChatInput.BytesToString(itemBase.szDesc);

        var attrInfo = new System.Text.StringBuilder();
        for (int i = 0; i < itemEquipment.Status.Length; i++)
        {
            // Status entries with ID 0 are unused and add no line.
            if (itemEquipment.Status[i].iSID != 0)
            {
                attrInfo.Append('\n').Append(AttrInfoFormat(itemEquipment.Status[i].iSID, itemEquipment.Status[i].fValue, item.iLevel, itemEquipment.Status[i].fIncValue));
            }
        }

        m_lbInfo.text += attrInfo.ToString();
        
    }

    /// <summary>
    /// 格式化属性信息
    /// </summary>
    /// <param name="iAID">属性ID</param>
    /// <param name="fValue">属性基数值</param>
    /// <param name="iLevel">当前等级</param>
    /// <param name="fInc">增加量</param>
    public static string AttrInfoFormat(int iAID, float fValue, int iLevel = 0, float fInc = 0, bool realfmt = false)
    {
        var attrInfo = new System.Text.StringBuilder();
        string attrStr;
        // An attribute ID missing from GWord.dictAttrType is logged and yields an empty string.
        if (GWord.dictAttrType.TryGetValue(iAID, out attrStr))
        {
            attrInfo.AppendFormat("{0} +{1}[-]", UILabelEx.Get(attrStr), EquipmentTip.AttrFormat(iAID, fValue, realfmt));
            // The upgrade bonus is level times increment: level 3 with increment 2.5 appends
            // (+7.5), formatted by EquipmentTip.AttrFormat.
            if (iLevel > 0 && fInc > 0)
                attrInfo.AppendFormat("(+{0})[-]", EquipmentTip.AttrFormat(iAID, iLevel * fInc, realfmt));
        }
        else
            Debug.LogError("Bad Battle Attr: " + iAID);
        return attrInfo.ToString();
    }

    void AsignSlot(BagSlot slot, int idx)
    {
        float colSpacing = 10;
        float groupSpacing = 10;
        float width = 71;
        float height = 73;

        // For idx 27: page 1, offset 1 * (5 * 71 + 10 + 10) = 375, column 2 and row 1, so x = 10 +
        // 375 + 142 = 527 and y = -73.
        int page = idx / 20;
        float groupWidth = slotCols * width + colSpacing + groupSpacing;
        float pageOffset = page * groupWidth;

        slot.transform.localPosition = new Vector3(colSpacing + pageOffset + idx % slotCols * width, -(idx % 20 / slotCols) * height, slot.transform.localPosition.z);
    }

    BagSlot AddSlotObject(int order)
    {
        GameObject go = null;

        // This overload returns the new object directly, so the slot is ready when the method
        // returns.
        go = AssetBundleLoader.AddChild("DynamicPrefabs/UIUnit/ItemSlot", m_goItems);

        var slot = go.AddComponent<BagSlot>();
        slot.bActivate = true;

        AsignSlot(slot, order);
        return slot;
    }

    void UpgradeItemInit()
    {
        // The grid is rebuilt from scratch each time and old children are destroyed.
        slotList.Clear();

        foreach (Transform child in m_goItems.transform)
        {
            Destroy(child.gameObject);
        }

        int itemCount = 0;

        var itemDatas = PetData.GetItemByType(ScriptInfo.ITEM_TYPE_EQUIPMENT_PET);

        CMD_G_ItemData[] temp = null;

        // Copies bag items into an array in the dictionary's enumeration order, which sets their
        // grid order.
        if (itemDatas.Count > 0)
        {
            temp = new CMD_G_ItemData[itemDatas.Count];

            int index = 0;
            foreach (var item in itemDatas.Values)
            {
                temp[index] = item;
                index++;
            }
        }

        if (temp != null)
        {
            itemCount = temp.Length;
        }

        // Rounds up to whole pages of 20 with at least one page, using integer division that
        // truncates toward zero: 0 items give (1 + 0) * 20 = 20, 20 give 20, and 21 give 40.
        slotNum = (1 + (itemCount - 1) / 20) * 20;

        for (int i = 0; i < slotNum; i++)
        {
            var slotIndex = i;
            var slot = AddSlotObject(i);

            if (i < itemCount)
            {
                var iBase = new G_ItemBase();
                ScriptInfo.GetItemBase(temp[i].iID, ref iBase);

                slot.AddObj(temp[i]);

                slot.itemIndex = slotIndex;
                // The name carries the bag index that ItemClick and SearchItemSlot read back.
                slot.gameObject.name = temp[i].iIndex.ToString();
                if (!slotList.ContainsKey(slotIndex))
                {
                    slotList.Add(slotIndex, slot);
                }
            }
            else
            {
                // Removes any Item display left under an empty slot.
                var cItem = slot.GetComponentInChildren<Item>();
                if (cItem != null)
                {
                    Destroy(cItem.gameObject);
                }

                slot.gameObject.name = "0";
            }

            GlobalMethod.RegistObjectMessage(slot.gameObject, gameObject, "ItemClick", UIButtonMessage.Trigger.OnClick, true);

            var contants = slot.gameObject.GetComponent<UISwitchPanelContants>();
            if (contants != null)
            {
                contants.switchablePanel = switchablPanel;
            }
        }

        switchablPanel.ResetPosition();
    }


    public BagSlot SearchItemSlot(int index)
    {
        // Only indices strictly between 100 and 1000 are searched; any other index returns null.
        if (index > 100 && index < 1000)
        {
            Transform go = m_goItems.transform.FindChild(index.ToString());
            if (go != null)
            {
                return go.GetComponent<BagSlot>();
            }
        }
        return null;
    }

    #region button event

    void ItemClick(GameObject go)
    {
        // Empty slots are named 0, so clicking one selects index 0; a non-numeric name would make
        // Convert.ToInt32 throw.
        selectSlotID = System.Convert.ToInt32(go.name);

        var items = PetData.GetItemByType(ScriptInfo.ITEM_TYPE_EQUIPMENT_PET);

        if (items.ContainsKey(selectSlotID))
        {
            selectItemID = items[selectSlotID].iID;
            GlobalMethod.SetColliderEnable(m_btChange, true, true);
        }
        else
        {
            GlobalMethod.SetColliderEnable(m_btChange, false, true);
        }
    }

    void ButtonChange(GameObject go)
    {
        var items = PetData.GetItemByType(ScriptInfo.ITEM_TYPE_EQUIPMENT_PET);

        // Checked again because the item may have left the bag since it was clicked.
        if (items.ContainsKey(selectSlotID))
        {
            MasterMessage.Send("SendUseItem", items[selectSlotID]);
        }
    }

    void ButtonSendChange()
    {
    }

    public static void Create(int barID)
    {
        // Set before the window is created so slotID returns the new value when the window
        // initializes.
        PetData.myData.m_SelectEqupmentSlotID = barID;
        MasterWnd.Create("Pet/WndPetEquipment");
    }

    public override void OnButtonExit(GameObject go)
    {
        // A button press returns to the main pet window; a null go only closes this one.
        if (go != null)
        {
            base.OnButtonExit(go);
            WndPet.Create();
        }
        else
        {
            base.OnButtonExit(go);
        }
    }

    #endregion
}
