/*
 * Shows the outcome of a devour. Create loads the dialog prefab under parent, places it at z -20
 * and calls Init. Init reads the element's current level and experience from PlayerData by key and
 * prints old -> new in green, adding a red crit line only when nCrit exceeds 1.
 */
using UnityEngine;

/// <summary>
/// 吞噬结果: 纹章的等级和经验从多少变到多少, 暴击时显示倍数.
/// </summary>
public class DlgElmEatResult : MonoBehaviour
{
    public const string PATH = "DynamicPrefabs/UIDialog/DlgElmEatResult";

    public UILabel lbInfo;

    public static void Create(GameObject parent, uint key, int iOldLevel, int iOldExp, int nCrit, int enRet)
    {
        AssetBundleLoader.AddChild(parent, PATH, null, delegate(GameObject go)
        {
            go.transform.localPosition = new Vector3(0f, 0f, -20f);
            go.GetComponent<DlgElmEatResult>().Init(key, iOldLevel, iOldExp, nCrit);
        });
    }

    void Init(uint key, int iOldLevel, int iOldExp, int nCrit)
    {
        BaseWnd.InitCollider(gameObject, "OnClose", true);
        // The new values come from PlayerData when Init runs, so the success data must already be
        // stored there before the dialog loads.
        CMD_G_ElmAttr attr = PlayerData.MyData.GetData<CMD_G_ElmAttr>((int)DATANAME.ELM_ATTR, key);
        string text = UILabelEx.Format("等级 {0} -> [00FF00]{1}[-]\n经验 {2} -> [00FF00]{3}[-]", iOldLevel, attr.iLevel, iOldExp, attr.iExp);
        if (nCrit > 1)
        {
            text += UILabelEx.Format("\n[FF0000]暴击 x{0}[-]", nCrit);
        }
        lbInfo.text = text;
    }

    void OnClose()
    {
        Destroy(gameObject);
    }
}
