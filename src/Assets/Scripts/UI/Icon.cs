/*
 * Pooled and asynchronously loaded icon widgets for items, resources and lacking-resource values.
 * IconEntry comes from the object pool through CreatePooled, which calls Init with a boxed
 * G_Resource or CMD_G_ItemData. Init clears the labels and branches on that value's runtime type
 * to set the border, count, level text and an atlas-loaded icon, and OnClick branches on the same
 * stored value to open the matching tooltip. IconValue.Create queues a prefab load carrying a
 * LackRes, and Ready unpacks a LackRes into Init(type, id, value). That Init sets the border,
 * then, once the atlas callback runs, sizes the icon and fills the value label and collider.
 */
using System;
using UnityEngine;
using Phantom;

public class IconEntry : Unit
{
    /// <summary>
    /// Hides Unit's static goPressed with `new`, so reads and writes made through IconEntry go to
    /// IconEntry.mPressed rather than to whatever Unit's own member uses.
    /// </summary>
    public new static Unit goPressed
    {
        [Phantom.PhantomMethod]
        get { return mPressed; }
        [Phantom.PhantomMethod]
        protected set { mPressed = value; }
    }
    /// <summary>
    /// Routes to the static goPressed, so every IconEntry instance reports and sets one shared
    /// pressed value.
    /// </summary>
    public override Unit GetPressed
    {
        get { return goPressed; }
        [Phantom.PhantomMethod]
        protected set { goPressed = value; }
    }

    public const string PATH = "DynamicPrefabs/UIUnit/IconEntry";

    public const float Width = 68f;
    public const float Height = 68f;
    
    /// <summary>
    /// The boxed value given to Init. OnClick, InitRes and InitItem cast it back, so only a
    /// G_Resource or CMD_G_ItemData leads to any display or tooltip.
    /// </summary>
    ValueType data;

    public UILabel lbCnt;
    public UILabel lbLevel;
    public UISprite spBorder;
    public Number numLevel;
    public UISprite spIcon;

    static Unit mPressed = null;

    void Start()
    {

    }
    void Update()
    {

    }

    /// <summary>
    /// Hides any open tip, then opens a fresh tooltip under Unit.goTemp anchored on this icon. A
    /// stored value of any other type only toggles and hides.
    /// </summary>
    void OnClick()
    {
        Toggle(true);
        BaseTip.Hide(null);
        
        if(data is CMD_G_ItemData)
        {
            Item.ToolTip(goTemp, gameObject, ((CMD_G_ItemData)data).iID);
        }
        else if(data is G_Resource)
        {
            CRes.ToolTip(goTemp, gameObject, ((G_Resource)data).iID, ((G_Resource)data).iCount);
        }
    }

    /// <summary>
    /// Resets the count, level label and level number before branching, so a pooled entry reused
    /// for another value does not keep the previous text. A value of neither type leaves everything
    /// blank and the border and icon unchanged.
    /// </summary>
    void Init(ValueType val)
    {
        data = val;
        lbCnt.text = string.Empty;
        lbLevel.text = string.Empty;
        numLevel.ClearnNum();

        if(data is G_Resource)
        {
            InitRes();
        }
        else if(data is CMD_G_ItemData)
        {
            InitItem();
        }
    }
    /// <summary>
    /// Resources always use the quality-1 border and show their count. Inside the atlas callback,
    /// the icon name is looked up by resource ID in CRes.dictIconName and then fitted to 59x59.
    /// </summary>
    void InitRes()
    {
        G_Resource res = (G_Resource)data;
        spBorder.spriteName = Item.ItemQualityBorder[1];
        lbCnt.text = res.iCount.ToString();

        AssetBundleLoader.LoadAtlas("Atlas/UI/UICommon", spIcon, (atlas,sp) =>
        {
            sp.spriteName = CRes.dictIconName[res.iID];
            GlobalMethod.AdjustIconSize(sp, 59, 59, false);
        });
    }

    /// <summary>
    /// Elements and element souls take the element border. Gems also show their level as a green
    /// Roman numeral, so gem level 3 gives "III". Every other type uses the plain quality border.
    /// </summary>
    void InitItem()
    {
        CMD_G_ItemData itemData = (CMD_G_ItemData)data;
        G_ItemBase itBase = Item.GetBase((int)itemData.iID);

        switch (itBase.iTID)
        {
            case (int)Item.Type.ELEMENT:
            case (int)Item.Type.ELM_SOUL:
                spBorder.spriteName = Item.ElmQualityBorder[itBase.iQuality];
                break;
            case (int)Item.Type.GEM:
                G_ItemGem gem = Item.GetGem(itBase.iID);
                lbLevel.text = Item.liRomanNum[gem.iLevel];
                lbLevel.color = Color.green;
                spBorder.spriteName = Item.ItemQualityBorder[itBase.iQuality];
                break;
            default:
                spBorder.spriteName = Item.ItemQualityBorder[itBase.iQuality];
                break;
        }

        // The icon name is converted from the item's byte field only when the atlas is ready, and
        // the sprite is then set to native pixel size. The count label is set right away, without
        // waiting for that callback.
        AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem", spIcon, (atlas,sp) =>
        {
            sp.spriteName = Converter.Bytes2String(itBase.szIcon);
            sp.MakePixelPerfect();
        });
        lbCnt.text = itemData.iCount.ToString();
    }

    /// <summary>
    /// Resets the tint to white before returning the object to the pool, so the next user does not
    /// inherit a colour.
    /// </summary>
    public void DestroyPooled()
    {
        GlobalMethod.SetGameObjectColor(gameObject, Color.white);
        ObjectPoolManager.DestroyPooled(gameObject);
    }
    /// <summary>
    /// Returns null when the pool gives no object or the object has no IconEntry; in those cases
    /// Init is not run.
    /// </summary>
    [PhantomMethod]
    static public IconEntry CreatePooled(GameObject parent, GameObject child, ValueType val)
    {
        GameObject go = ObjectPoolManager.AddChild(parent, child);
        IconEntry entry = null;
        if (go)
        {
            entry = go.GetComponent<IconEntry>();
            if (entry)
            {
                entry.Init(val);
            }
        }
        return entry;
    }
}

public class IconValue : MonoBehaviour
{
    public const string PATH = "DynamicPrefabs/UIUnit/IconValue";

    public GameObject goPanel = null;
    public UISprite spIcon;
    public UISprite spBg;
    public UILabel lbValue;

    int mVal;
    public int Value
    {
        [Phantom.PhantomMethod]
        get{ return mVal; }
    }

    /// <summary>
    /// Collider size recorded by Init(int, string); it stays zero until that runs.
    /// </summary>
    Vector2 mSize;
    public Vector2 Size
    {
        get { return mSize; }
    }

    GuideLack.ELackType mType;
    public GuideLack.ELackType Type
    { [Phantom.PhantomMethod] get { return mType; } }

    int mID;
    public int ID
    { [Phantom.PhantomMethod]get { return mID; } }

    /// <summary>
    /// Expects a LackRes, the same type Create hands to AssetBundleLoader.AddChild.
    /// </summary>
    void Ready(object param)
    {
        LackRes lack = (LackRes)param;
        Init((GuideLack.ELackType)lack.iType, lack.iID, lack.iCount);
    }
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// On deselect, hides the tip on goPanel unless the last UI hit lies inside a BaseTip, so
    /// clicking into the open tip keeps it visible.
    /// </summary>
    void OnSelect(bool bSelect)
    {
        if (bSelect)
        {
        }
        else if (NGUITools.FindInParents<BaseTip>(UICamera.lastHit.collider.gameObject) == null)
        {
            BaseTip.Hide(goPanel);
        }
        
    }

    /// <summary>
    /// Resource tips receive Value as the count. Lack types other than resource and item only hide
    /// the tip.
    /// </summary>
    void OnClick()
    {
        BaseTip.Hide(goPanel);
        switch (mType)
        {
            case GuideLack.ELackType.ELT_RES:
                CRes.ToolTip(goPanel, gameObject, mID, Value);
                break;
            case GuideLack.ELackType.ELT_ITEM:
                Item.ToolTip(goPanel, gameObject, mID);
                break;
        }
    }

    /// <summary>
    /// Zero width and height means native pixel size; any other pair scales the icon to w by h.
    /// </summary>
    [PhantomMethod]
    public void SetIcon(float w, float h)
    {
        if (w == 0 && h == 0)
        {
            spIcon.MakePixelPerfect();
        }
        else
        {
            GlobalMethod.ScaleSprite(spIcon,w, h);
        }
    }

    /// <summary>
    /// Activates the object only for positive values and never deactivates it. The label reads x
    /// plus the value: value 5 with x "x" gives "x5", value 0 with empty x gives an empty label,
    /// and value 0 with x "+" gives "+0". A collider is then fitted to the widgets and its size
    /// stored.
    /// </summary>
    public void Init(int Value, string x = "")
    {
        if (Value > 0)
        {
            gameObject.SetActive(true);
        }

        mVal = Value;
        lbValue.text = string.Empty;

        if (Value > 0 || !string.IsNullOrEmpty(x))
        {
            lbValue.text = x + mVal.ToString();
        }

        BoxCollider box = NGUITools.AddWidgetCollider(gameObject);
        mSize = new Vector2(box.size.x,box.size.y);
    }

    public void Init(GuideLack.ELackType type, int id, int Value, string x = "", GameObject panel = null)
    {
        // For items with a background, this becomes the background's x scale divided by its
        // sprite's inner width. For example, a scale of 80 over an inner width of 64 gives 1.25,
        // so a 48-wide icon becomes 60. For all other cases it stays 1.
        float scaleAdjust = 1f;

        if (type == GuideLack.ELackType.ELT_ITEM)
        {
            if (spBg)
            {
                G_ItemBase itBase = Item.GetBase(id);
                spBg.gameObject.SetActive(true);
                spBg.spriteName = Item.ItemQualityBorder[itBase.iQuality];
                scaleAdjust = (spBg.cachedTransform.localScale.x/spBg.sprite.inner.width);
            }
        }
        else
        {
            if (spBg)
            {
                spBg.gameObject.SetActive(false);
            }
        }
        mType = type;
        mID = id;

        // The callback sizes the icon from its inner rect and only then calls Init(Value, x), so
        // the label and collider are set after the atlas is ready. goPanel is assigned after this
        // call returns.
        GuideLack.InitIcon(spIcon, mType, mID, (UIAtlas atlas,UISprite sp) =>
        {
            Rect r = sp.sprite.inner;
            sp.cachedTransform.localScale = new Vector3(r.width*scaleAdjust,r.height*scaleAdjust,1f);
            Init(Value, x);
        });
    	
        // Falls back to Unit.goTemp; OnClick and OnSelect use goPanel as the tip parent.
        goPanel = panel == null ? Unit.goTemp : panel;
    }

    /// <summary>
    /// Packs type, ID and value into a LackRes for the loader. onCreated is passed through to
    /// AssetBundleLoader.AddChild.
    /// </summary>
    public static void Create(GameObject parent, GuideLack.ELackType type, int id, int Value, AssetBundleLoader.DelegateAdded onCreated = null)
    {
        AssetBundleLoader.AddChild(parent, PATH, new LackRes((int)type,id,Value),onCreated);
    }
}
