/*
 * Clan-creation dialog: Start shows the creation cost and fills default name and announcement
 * text, and OnButtonCreate checks the name and sends the create request.
 */
using UnityEngine;

public class ClanDlgCreate : BaseDlg
{
    private const int MaxClanNameLen = 18;
    public UIButton btnClose;
    public UIImageButton btnCreate;

    public UIInput inputName;
    public UIInput inputAnnounce;
    public UILabel lbCost;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnClose.gameObject, gameObject, "OnClose", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnCreate.gameObject, gameObject, "OnButtonCreate", UIButtonMessage.Trigger.OnClick, true);

        
        inputAnnounce.text = inputAnnounce.label.text;

        G_ValueRange pValueRange = new G_ValueRange();
        ScriptInfo.GetValueRange(910, ref pValueRange);

        // The cost is the negated maximum of value range 910, formatted with no decimals.
        lbCost.text = string.Format("创建需要花费        {0}",(-pValueRange.fMaxVal).ToString("0"));
        
        inputName.text = UILabelEx.Get("战队名称");
        inputAnnounce.text = UILabelEx.Get("欢迎来到部落！");
    }

    void Update()
    {
    }

    void OnButtonCreate()
    {
        // An empty name or one whose CalcStringCount exceeds 18 shows a toast. A valid name sends
        // SendCreateClan, and the dialog stays open.
        if (!string.IsNullOrEmpty(inputName.text))
        {
            CMD_G_FightTeam_Create pData = new CMD_G_FightTeam_Create();
            pData.dwUserID = PlayerInfo.m_dwGameID;
            pData.cFightTeamName = string.Empty;
            pData.cDescription = string.Empty;

            if (ToolString.CalcStringCount(inputName.text) <= MaxClanNameLen)
            {
                pData.cFightTeamName = inputName.text;
                pData.cDescription = inputAnnounce.text;

                MasterMessage.Send("SendCreateClan", pData);
            }
            else
            {
                Toast.Show(UILabelEx.Format("战队名称不可以超过{0}个字符", new object[] { MaxClanNameLen }), null, "DynamicPrefabs/UIToast/Toast");
            }
        }
        else
        {
            Toast.Show(UILabelEx.Get("请输入战队名称！"), null, "DynamicPrefabs/UIToast/Toast");
        }
    }

}
