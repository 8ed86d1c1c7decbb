/*
 * Creates a text tooltip under the toast panel, sizes its background to the printed text plus
 * borders, and places it at the last UI hit point.
 */
using UnityEngine;

public class TextTip : MonoBehaviour
{
    public const string PATH = "DynamicPrefabs/UIToolTip/TextTip";
    public UISlicedSprite spBack;
    public UILabel label;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Init(string text, GameObject go)
    {
        Vector2 v = label.font.CalculatePrintedSize(text, true, UIFont.SymbolStyle.None);
        v = new Vector2(v.x * label.transform.localScale.x, v.y * label.transform.localScale.y);
        label.text = text;
        spBack.transform.localScale = new Vector3(spBack.border.x + spBack.border.z + v.x,
            spBack.border.y + spBack.border.w + v.y, 1);
        transform.position = UICamera.lastHit.point;
        // Shifts the tip by half its width: a hit at positive world x moves it left, any other hit
        // moves it right.
        float delta = spBack.transform.localScale.x / 2;
        if (transform.position.x > 0)
            delta = -delta;
        transform.localPosition = new Vector3(transform.localPosition.x + delta, transform.localPosition.y, 0);
    }

    static public TextTip Show(string text, GameObject goObj)
    {
        GameObject go = AssetBundleLoader.AddChild(PATH, GameObject.Find("PanelUI 3 Toast"));
        TextTip tip = go.GetComponent<TextTip>();
        tip.Init(text, goObj);
        return tip;
    }
}
