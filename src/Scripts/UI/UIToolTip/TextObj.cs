/*
 * Shows a TextTip with this object's text while it is pressed and destroys it on release. The
 * prefab is loaded first, and the tip is shown or removed in the load callback.
 */
using UnityEngine;

public class TextObj : MonoBehaviour
{
    public string text;
    TextTip tip;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void ShowTip(bool bShow)
    {
        if (bShow)
            tip = TextTip.Show(text, this.gameObject);
        else if (tip)
        {
            Destroy(tip.gameObject);
            tip = null;
        }
    }

    void OnPress(bool pressed)
    {
        AssetBundleLoader.LoadPrefab("DynamicPrefabs/UIToolTip/TextTip"
            , delegate(GameObject go) { ShowTip(pressed); }
            );
    }
}
