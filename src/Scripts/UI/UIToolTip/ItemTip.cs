/*
 * Builds an item tooltip from a live Item or a bare item ID, fills in name, price and description
 * from the script tables, then chooses which action buttons show and sizes the background to fit.
 * Ready sends an Item through Init, which stores it in the shared static mObj, or treats the
 * parameter as an int ID. Both paths end in InitByID. AdjustButtons runs before AdjustLayout
 * because the layout reads which buttons are active. Every button handler destroys the tip.
 */
using System;
using System.Text;
using UnityEngine;

public class ItemTip : ToolTip<Item, CMD_G_ItemData>
{
    const int width = 180;
    public ItemSlot slotItem;
    public UIImageButton btnUse;                // use item btn
    public UIImageButton btnShow;           // show item in chat bar
    public UIImageButton btnSell;           // sell item
    public UIButton btnExit;                // exit btn
    public UILabel lbName;                  // item name
    public UILabel lbDesc;              // item description
    public UILabel lbPrice;             // item sellprice
    public UISprite spMoney;
    public GameObject[] goSegments;
    public UISlicedSprite spBg;

    protected string strPrePrice = UILabelEx.Get("[FFEEAC]售价：    [-]"); 

    void Awake()
    {
        name = "ItemTip";
    }

    /// <summary>
    /// The two Show overloads pass either an Item or an int. Any non-Item parameter is cast to int,
    /// so other types throw. mObj is static and shared by every tip of this type, so it is cleared
    /// here; otherwise AdjustButtons would still see an earlier tip's item and offer its buttons.
    /// </summary>
    void Ready(object param)
    {
        Item obj = param as Item;
        if (obj)
            Init(obj);
        else
        {
            mObj = null;
            InitByID((int)param);
        }		
    }
    // Use this for initialization
	void Start ()
    {
        BoxCollider box = NGUITools.AddWidgetCollider(gameObject);
        box.center = new Vector3(box.center.x, box.center.y, -0.5f);
        gameObject.AddComponent<EventBlocker>().m_evb = EventBlocker.EventBlockType.Cancel;
    }
	// Update is called once per frame
	void Update ()
    {
	}

    void OnButtonUse(GameObject go)
    {
        // In a shop window, using means buying: OnButtonBuy is sent to the parent of the selected
        // shop item, not to mObj. Elsewhere the item is used with argument 0.
        if (MasterWnd.Wnd is ShopWnd)
        {
            ShopWnd.SelectedItem.transform.parent.gameObject.SendMessage("OnButtonBuy", go);
        }
        else
        {
            mObj.Use(0);
        }
        GameObject.Destroy(gameObject);
    }

    void OnButtonShow()
    {
        Debug.Log("Show Item " + mObj.Base.iID);
    }

    void OnButtonSell()
    {
        mObj.Sell();
        OnButtonExit();
    }

    void OnButtonExit()
    {
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Gives a default label for class 0 or for an ID the class table does not know, a fixed label
    /// for 31, and otherwise the table's class name. A nonzero class that differs from the player's
    /// occupation is marked red, e.g. class 3 for an occupation-5 player; class 0 never is.
    /// </summary>
    static string strClass(int classID)
    {
        G_ClassStatus cs = new G_ClassStatus();
        string str = UILabelEx.Get("不限");
        if (classID == 31)
           str = UILabelEx.Get("宠物");
        else if (ScriptInfo.GetClassStatus(classID, ref cs))
            str = UILabelEx.Get(Converter.RealTrim(ref cs.strName));
        if (classID != 0 && classID != TownMain.MasterInfo.iOccupation)
            str = "[FF0000]" + UILabelEx.Get(str) + "[-]";
        return str;
    }

    static string strGrade(int grade)
    {
        string str = UILabelEx.Get(grade.ToString());
        if (grade > TownMain.MasterInfo.iGrade)
            str = "[FF0000]" + UILabelEx.Get(str) + "[-]";
        return str;
    }

    public static string strDescription(ref G_ItemBase itBase)
    {
        StringBuilder sb = new StringBuilder();
        string str = UILabelEx.Format("职业：{0}", strClass(itBase.iClass));
        if (itBase.iLevel > 0)
            str += UILabelEx.Format("\\n等级需求：{0}", strGrade(itBase.iLevel));
        str += sb.AppendFormat("\n{0}", Item.ColorDesc(Converter.RealTrim(ref itBase.szDesc))).ToString();
        return str;
    }

    /// <summary>
    /// base.Init stores the item in mObj first so AdjustButtons can see it; the rest of the tip is
    /// built from the ID alone.
    /// </summary>
    public override void Init(Item itemInfo)
    {
        base.Init(itemInfo);
        InitByID(itemInfo.Data.iID);
    }

    public virtual void InitByID(int itemID)
    {
        G_ItemBase itBase = new G_ItemBase();
        ScriptInfo.GetItemBase(itemID, ref itBase);

        CMD_G_ItemData itemData = new CMD_G_ItemData();
        itemData.iID = itemID;

        slotItem.AddObj(itemData, null);
        Item.InitName(lbName, ref itBase, 0);
        lbPrice.text = strPrePrice + itBase.iSellPrice;
        lbDesc.text = strDescription(ref itBase);

        // if it's a design or a staff, show something
        if ((itBase.iTID == 1) || (itBase.iTID == 21)) // design   or staff
        {
            G_ItemDesign id = new G_ItemDesign();
            ScriptInfo.GetItemDesign(itemID, ref id);

            StringBuilder sb = new StringBuilder(UILabelEx.Get("\\n材料："));
            // Starts at index 1, so materials[0] is never listed. A material whose base lookup
            // fails is skipped, and a separator goes before each found entry after index 1.
            for (int i = 1; i < id.materials.Length; i++)
            {
                G_ItemBase ib = new G_ItemBase();
                if (ScriptInfo.GetItemBase(id.materials[i].iMID, ref ib))
                {
                    if (i > 1)
                        sb.Append("，");
                    sb.Append(Item.QuoteName(id.materials[i].iMID, id.materials[i].iCount));
                }
            }
            sb.AppendLine("。").Append(UILabelEx.Get("合成：")).Append(Item.QuoteName(id.iItemID, 0));

            lbDesc.text += sb.ToString();
        }

        AdjustButtons();
        AdjustLayout();
    }

    /// <summary>
    /// Registers the three click handlers, then sets visibility. A live item whose parent has a
    /// ShopSlot becomes a shop offer: only the use button shows, with the slot's money icon, price
    /// text and colour, and a grey skin when the slot is not buyable. A live item in the item or
    /// pet window with a nonzero index gets labels that depend on its type. In any other case both
    /// buttons are hidden.
    /// </summary>
    protected virtual void AdjustButtons()
    {
        GlobalMethod.RegistObjectMessage(btnUse.gameObject, gameObject, "OnButtonUse",
               UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnSell.gameObject, gameObject, "OnButtonSell",
               UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnExit.gameObject, gameObject, "OnButtonExit",
               UIButtonMessage.Trigger.OnClick, true);

        if (mObj != null)
        {
            ShopSlot ss = mObj.transform.parent.GetComponent<ShopSlot>();
            if (ss)
            {
                btnUse.gameObject.SetActive(true);
                btnSell.gameObject.SetActive(false);
                btnUse.GetComponentInChildren<UILabel>().text = UILabelEx.Get("购 买");
                spMoney.atlas = ss.icoMoney.atlas;
                spMoney.spriteName = ss.icoMoney.spriteName;
                lbPrice.color = ss.lbPrice.color;
                lbPrice.text = UILabelEx.Format("[FFEEAC]价格：    [-]{0}", ss.lbPrice.text);
                if (!ss.bBuyable)
                    GlobalMethod.SetImageButtonSkin(btnUse, "bt_hui", "bt_hui", "bt_hui");
                else
                    GlobalMethod.SetImageButtonSkin(btnUse, "bt_lv", "bt_lv", "bt_cheng");
            }
            else
            {
                // Types 0, 8, 11 and 12 lose the use button. Types 4 and 19 are relabelled and
                // also hide sell below index 100. Types 1 and 21 get the crafting label. Other
                // types are left unchanged. Index 0 falls to the last branch, which hides both
                // buttons.
                if (MasterWnd.Wnd is MasterItem && mObj.Data.iIndex != 0)
                {
                    G_ItemBase gi = mObj.Base;
                    switch (gi.iTID)
                    {
                        case 0:
                        case 8:
                        case 11:
                        case 12:
                            btnUse.gameObject.SetActive(false);
                            break;

                        case 4:
                        case 19:
                            if (mObj.Data.iIndex < 100)     // equipped
                            {
                                btnUse.GetComponentInChildren<UILabel>().text = UILabelEx.Get("卸 下");
                                btnSell.gameObject.SetActive(false);
                            }
                            else
                                btnUse.GetComponentInChildren<UILabel>().text = UILabelEx.Get("装 备");
                            break;

                        case 1:
                        case 21:
                            btnUse.GetComponentInChildren<UILabel>().text = UILabelEx.Get("合 成");
                            break;

                        default:
                            break;
                    }
                }
                else if (MasterWnd.Wnd is WndPet && mObj.Data.iIndex != 0)
                {
                    btnUse.GetComponentInChildren<UILabel>().text = UILabelEx.Get("更 换");
                    btnSell.gameObject.SetActive(false);
                }
                else
                {
                    btnUse.gameObject.SetActive(false);
                    btnSell.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            btnUse.gameObject.SetActive(false);
            btnSell.gameObject.SetActive(false);
        }
        GlobalMethod.ScaleSprite(spMoney, 25, 0);
        // StripSymbols removes the NGUI colour markup first, so the closing [-] tag of the price
        // prefix does not match. Only a minus in the price itself does, e.g. a sell price of -1.
        // This also runs after the shop branch, so a shop price containing a minus is treated the
        // same way.
        string text = NGUITools.StripSymbols(lbPrice.text);
        if (text.Contains("-"))
        {
            btnSell.gameObject.SetActive(false);
            spMoney.gameObject.SetActive(false);
            lbPrice.text = UILabelEx.Get("无法出售");
        }
    }

    /// <summary>
    /// Grows the background downward from border.y. Each active segment is placed at the current
    /// height and then adds its own height plus a 5 gap. Its x is pulled left if its right edge
    /// would pass the width minus border.z. Example: border.y 10 and segments 40 and 30 high put
    /// them at -10 and -55, and the height reaches 90.
    /// </summary>
    protected void AdjustLayout()
    {
        Vector3 scale = spBg.transform.localScale;
        scale.y = spBg.border.y;
        spBg.transform.localScale = scale;
        for (int i = 0; i < goSegments.Length; i++)
        {
            if (!goSegments[i].activeSelf)
                continue;
            Vector3 localPosition = goSegments[i].transform.localPosition;
            localPosition.y = -scale.y;
            Bounds rb = NGUIMath.CalculateRelativeWidgetBounds(goSegments[i].transform);
            if (localPosition.x + rb.size.x > scale.x - spBg.border.z)
                localPosition.x = scale.x - spBg.border.z - rb.size.x;
            goSegments[i].transform.localPosition = localPosition;
            scale.y += rb.size.y + 5;
        }
        // Sell wins when both buttons are active, and its bounds set the row height. Half that
        // height is added before placing and half after, which centres the row. A single button is
        // centred at half the width. Continuing the example: a 30-high button sits at -105, and
        // border.w 10 brings the total to 130. With no buttons, the last 5 gap is taken back.
        GameObject buttons = null;
        if (btnUse.gameObject.activeInHierarchy)
            buttons = btnUse.gameObject;
        if (btnSell.gameObject.activeInHierarchy)
            buttons = btnSell.gameObject;
        if (buttons != null)
        {
            Bounds rb = NGUIMath.CalculateRelativeWidgetBounds(buttons.transform);
            scale.y += rb.size.y / 2;
            if (btnUse.gameObject.activeInHierarchy && btnSell.gameObject.activeInHierarchy)
            {
                btnUse.transform.localPosition = new Vector3(btnUse.transform.localPosition.x, -scale.y, btnUse.transform.localPosition.z);
                btnSell.transform.localPosition = new Vector3(btnSell.transform.localPosition.x, -scale.y, btnSell.transform.localPosition.z);
            }
            else
                buttons.transform.localPosition = new Vector3(spBg.transform.localScale.x / 2, -scale.y, buttons.transform.localPosition.z);
            scale.y += rb.size.y / 2;
        }
        else
            scale.y -= 5;
        scale.y += spBg.border.w;
        spBg.transform.localScale = scale;
    }

    static public void Show(GameObject parent, Item it, AssetBundleLoader.DelegateAdded onCreated = null)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIToolTip/ItemTip", it, onCreated);
    }

    static public void Show(GameObject parent, int itemID, AssetBundleLoader.DelegateAdded onCreated = null)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIToolTip/ItemTip", itemID, onCreated);
    }
}
