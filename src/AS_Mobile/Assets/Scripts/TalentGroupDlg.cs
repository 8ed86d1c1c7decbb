/*
 * Opens the talent-group dialog under a parent once its prefab loads. Init installs a collider
 * routed to OnClose, which destroys the dialog, then fetches up to 64 group ids, trims the array
 * to the returned count and fills the label.
 */
using UnityEngine;

/// <summary>
/// 天赋组加成: 列出各天赋组学满后的属性加成.
/// </summary>
public class TalentGroupDlg : MonoBehaviour
{
    public const string PATH = "DynamicPrefabs/UIDialog/TalentGroupDlg";

    public UILabel lbInfo;

    public static void Show(GameObject parent)
    {
        AssetBundleLoader.AddChild(parent, PATH, null, delegate(GameObject go)
        {
            go.GetComponent<TalentGroupDlg>().Init();
        });
    }

    void Init()
    {
        BaseWnd.InitCollider(gameObject, "OnClose", true);
        int[] ids = new int[64];
        int n = ScriptInfo.GetTalentGroupList(ref ids);
        System.Array.Resize(ref ids, n);
        lbInfo.text = MasterTalent.MakeGroupAttr(ids);
    }

    void OnClose()
    {
        Destroy(gameObject);
    }
}
