/*
 * Static help dialog whose only button closes it.
 */
using UnityEngine;

public class ClanDlgDescription : BaseDlg
{
    public UIButton btnExit;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnExit.gameObject, gameObject, "OnClose", UIButtonMessage.Trigger.OnClick, true);
    }

    void Update()
    {
    }

    public static void Show(GameObject parent)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIDialog/ClanDlgDescription", null, null);
    }
}
