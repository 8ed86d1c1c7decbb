/*
 * Displays a resource as an icon with a formatted count, and shows ResourceTip tooltips positioned
 * next to the slot.
 */
using UnityEngine;

public class CRes : Obj<G_Resource>
{
    #region Static Members
    /// <summary>
    /// Maps resource ids to sprite names; an id missing here makes Init leave the icon and count as
    /// they were.
    /// </summary>
    public static readonly XMap<int, string> dictIconName = new XMap<int, string>()
    {
        {0, "icon_xiaolian"},
        {1, "icon_jinbi"},
        {2, "icon_zuanshi"},
        {3, "icon_gongren1"},
        {4, "icon_shiwu"},
        {6, "icon_qianneng"},
        {10, "txt_exp"},
		{11, "icon_shengwang"},
		{5, "icon_tili"},
        {43, "icon_zhanduigerengongxian"},
        {44, "icon_shiwu"},
        {45, "icon_zhanhun"},
        {46, "icon_vipjia"}
    };
    #endregion

    public UISprite spIcon;
    private UILabel label;

    public int Count { get { return mData.iCount; } }
    /// <summary>
    /// Looked up from the first child UILabel on first use and cached after that.
    /// </summary>
    public UILabel lbCnt { get { if (!label) { label = GetComponentInChildren<UILabel>(); } return label; } }

    public override void Init(G_Resource data)
    {
        base.Init(data);

        string icon;
        if (dictIconName.TryGetValue(mData.iID, out icon))
        {
            spIcon.spriteName = icon;
            GlobalMethod.AdjustIconSize(spIcon, 59, 59, false);
            lbCnt.text = GlobalMethod.FormatValue(mData.iCount);
        }
    }

    /// <summary>
    /// With no parent given, the tip is created under goTemp and then placed beside this resource.
    /// </summary>
    public void ToolTip(GameObject parent = null)
    {
        if (parent == null)
        {
            parent = goTemp;
        }
        ResourceTip.Show(parent, this, delegate(GameObject go)
        {
            BaseTip.AdjustPosition(go.transform, this.transform);
        });
    }

    /// <summary>
    /// Shows a tip for any type and value without needing a CRes instance, anchored to go.
    /// </summary>
    public static void ToolTip(GameObject parent, GameObject go, int type, int val)
    {
        ResourceTip.Show(parent, type, val, delegate(GameObject g)
        {
            BaseTip.AdjustPosition(g.transform, go.transform);
        });
    }
}
