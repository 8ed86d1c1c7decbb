/*
 * Shows a press tooltip with a given text. The base class's Show loads the prefab, and the
 * callback's Init sets the text and sizes the background to the label's bounds plus 20 by 10.
 */
using UnityEngine;

public class PressTip : BasePressTip
{
    public UILabel m_lbText;
    public UISprite m_spBg;

    public static void Show(string strText)
    {
        Show("DynamicPrefabs/UIToolTip/PressTip", null,
            delegate(GameObject go)
            {
                PressTip pt = go.GetComponent<PressTip>();
                pt.Init(strText);
            });
    }

    void Init(string strText)
    {
        m_lbText.text = strText;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(m_lbText.transform.parent);
        m_spBg.transform.localPosition = bounds.center;
        m_spBg.transform.localScale = bounds.size + new Vector3(20, 10);
    }
}
