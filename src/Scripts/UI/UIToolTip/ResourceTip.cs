/*
 * Shows a resource tooltip with a count and the resource type's name, taken from a live CRes or
 * from a bare id and count. Ready sends a CRes through Init, which stores it and reads its data,
 * and casts any other parameter to G_Resource. Both paths end in Init(int, int).
 */
using UnityEngine;

public class ResourceTip : ToolTip<CRes, G_Resource>
{
    public UISlicedSprite spBg;
    public UILabel lbValue;

    void Ready(object param)
    {
        CRes obj = param as CRes;
        if (obj != null)
            Init(obj);
        else
        {
            G_Resource res = (G_Resource)param;
            Init(res.iID, res.iCount);
        }
    }
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    public override void Init(CRes obj)
    {
        base.Init(obj);
        Init(mObj.Data.iID, mObj.Data.iCount);
    }

    public void Init(int id, int Value)
    {
        // The background is hidden while measuring so the bounds cover only the label. It is then
        // sized to the label plus border.x and border.y on each side. A value of 0 or less shows
        // only the type name.
        spBg.gameObject.SetActive(false);
        if (Value > 0)
            lbValue.text = Value + " " + UILabelEx.Get(GWord.dictResType[id]);
        else
        {
            lbValue.text =  UILabelEx.Get(GWord.dictResType[id]);
        }
        Bounds rb = NGUIMath.CalculateRelativeWidgetBounds(transform);
        spBg.transform.localScale = new Vector3(rb.size.x + spBg.border.x * 2, rb.size.y + spBg.border.y * 2, 1);
        spBg.gameObject.SetActive(true);
    }

    static public void Show(GameObject parent, CRes res, AssetBundleLoader.DelegateAdded onCreated = null)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIToolTip/ResTip", res, onCreated);
    }

    static public void Show(GameObject parent, int id, int Value, AssetBundleLoader.DelegateAdded onCreated = null)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIToolTip/ResTip", new G_Resource() { iID = id, iCount = Value }, onCreated);
    }
}
