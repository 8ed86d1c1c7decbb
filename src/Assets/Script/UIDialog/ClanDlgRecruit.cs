/*
 * Dialog for posting a clan recruitment notice. The popup's selected duration tier picks a row
 * from the recruit table, and that row gives the duration and diamond cost shown. On confirm, the
 * text length and diamonds are checked before the request is sent with the clan ID and duration.
 */
using UnityEngine;

/// <summary>
/// 发布招募: 招募公告和时长(G_FightTeamRecruit), 花费钻石
/// </summary>
public class ClanDlgRecruit : BaseDlg
{
    /// <summary>
    /// The limit is compared with string.Length, so it counts UTF-16 characters, not bytes.
    /// </summary>
    private const int MaxRecruitLen = 256;

    public UIInput inputRecruit;
    public UIPopupList popDuration;
    public UILabel lbCost;
    public UIImageButton btnRecruit;
    public UIButton btnClose;

    G_FightTeamRecruit mRecruit;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnClose.gameObject, gameObject, "OnClose", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnRecruit.gameObject, gameObject, "OnButtonRecruit", UIButtonMessage.Trigger.OnClick, true);

        inputRecruit.text = UILabelEx.Get("欢迎来到部落！");
        UpdateDisplay();
    }

    void Update()
    {
    }

    /// 选中的招募档次(G_FightTeamRecruit.iIndex), 从 1 起
    int SelectedIndex
    {
        get
        {
            // IndexOf gives -1 when the selection is not among the items; that falls back to tier
            // 1. Otherwise the tier is the position plus one, so the third item gives tier 3.
            int idx = popDuration.items.IndexOf(popDuration.selection);
            return idx < 0 ? 1 : idx + 1;
        }
    }

    public override void UpdateDisplay()
    {
        // The row is reloaded on every refresh, and OnButtonRecruit uses this cached mRecruit, so
        // the cost checked matches the one displayed.
        mRecruit = new G_FightTeamRecruit();
        FightTeamStructs.G_GetFightTeamRecruit(SelectedIndex, ref mRecruit);
        lbCost.text = UILabelEx.Format("发布{0}分钟，花费{1}钻石", mRecruit.iDuration, mRecruit.iDiamod);
    }

    /// <summary>
    /// Recomputes duration and cost when the duration choice changes.
    /// </summary>
    void OnSelectionChange(string item)
    {
        UpdateDisplay();
    }

    void OnButtonRecruit()
    {
        if (inputRecruit.text.Length > MaxRecruitLen)
        {
            Toast.Show("内容超过了限制长度", null, "DynamicPrefabs/UIToast/Toast");
            return;
        }
        // The diamond check is done locally before sending; the message box shows the full cost in
        // mRecruit.iDiamod.
        if (TownMain.GetMasterInfo().iDiamond < mRecruit.iDiamod)
        {
            MessageBox.ShosLackDiamond(mRecruit.iDiamod);
            return;
        }
        CMD_G_FightTeam_Recruit data = new CMD_G_FightTeam_Recruit();
        data.dwUserID = PlayerInfo.m_dwGameID;
        data.dwFTID = ClanData.MyData.ClanID;
        data.iDuration = mRecruit.iDuration;
        data.cAnnounce = inputRecruit.text;
        ClanEventSender.Sender.SendRecruitment(data);
        // The dialog closes right after sending and does not wait for a reply.
        OnClose();
    }

    public static void Show(GameObject parent)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIDialog/ClanDlgRecruit", null, null);
    }
}
