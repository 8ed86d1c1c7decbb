/*
 * Dialog for editing the clan announcement: Start fills the input with the current clan
 * description, and OnButtonModify sends the edited text with the clan and user ids, then closes.
 */
using UnityEngine;

public class ClanDlgAnnounce : BaseDlg
{
    public UIInput inputAnn;
    public UIImageButton btnModify;
    public UIButton btnClose;

    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnClose.gameObject, gameObject, "OnClose", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnModify.gameObject, gameObject, "OnButtonModify", UIButtonMessage.Trigger.OnClick, true);

        CMD_G_FightTeamBase data = ClanData.MyData.GetData<CMD_G_FightTeamBase>(ClanData.SDIC.INFO);
        inputAnn.text = data.cDescription;
    }

    void Update()
    {
    }

    void OnButtonModify()
    {
        CMD_G_FightTeam_Announce pData = new CMD_G_FightTeam_Announce();
        pData.dwUserID = PlayerInfo.m_dwGameID;
        pData.dwFTID = ClanData.MyData.ClanID;
        pData.cAnnounce = string.Empty;

        // Text longer than 256 characters shows a toast and keeps the dialog open; the length is
        // counted in C# chars.
        if (inputAnn.text.Length <= 256)
        {
            pData.cAnnounce = inputAnn.text;
            MasterMessage.Send("SendClanAnnounce", pData);
            OnClose();
        }
        else
        {
            Toast.Show("内容超过了限制长度", null, "DynamicPrefabs/UIToast/Toast");
        }
    }
    public static void Show(GameObject parent)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIDialog/ClanDlgAnnounce", null, null);
    }
}
