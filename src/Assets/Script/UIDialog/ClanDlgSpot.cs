/*
 * Shows how many resource spots the clan can hold, read from the upgrade table row for the clan's
 * current grade in ClanData.
 */
using UnityEngine;

/// <summary>
/// 战队矿点: 战队当前等级可占领的资源矿点数
/// </summary>
public class ClanDlgSpot : BaseDlg
{
    public UILabel lbSpot;
    public UIButton btnClose;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnClose.gameObject, gameObject, "OnClose", UIButtonMessage.Trigger.OnClick, true);
        UpdateDisplay();
    }

    void Update()
    {
    }

    public override void UpdateDisplay()
    {
        CMD_G_FightTeamBase info = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
        G_FightTeamUpgrade upgrade = FightTeamStructs.GetFightTeamUpgrade(info.iGrade, 1);
        // The count is wrapped in NGUI color markup so only the number is colored.
        lbSpot.text = UILabelEx.Format("战队可占领资源矿点：[0E7300]{0}[-]个", upgrade.iResoureSpot);
    }

    public static void Show(GameObject parent)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIDialog/ClanDlgSpot", null, null);
    }
}
