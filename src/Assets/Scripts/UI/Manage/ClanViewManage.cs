/*
 * Builds the clan management tab: five action buttons (invite, recruit, requests, announcement,
 * dismiss) usable only by the leader, plus a member list. Start creates the dialog host panel,
 * wires clicks by method name and draws with null, the one path that sets the button states.
 * InitDisplay waits a frame, then draws with the cached member map or requests it from the server.
 * The list reuses pooled rows, loads the row prefab first and places online members above offline
 * ones. UpdateDialog and CloseDialog act on any dialog open under the host panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClanViewManage : ClanWndView
{
    public UIImageButton btnInvite;
    public UIImageButton btnRecruit;
    public UIImageButton btnRequests;
    public UIImageButton btnAnnounce;
    public UIImageButton btnDismiss;
    UIPanel pnDlg;
    List<ClanMemberDEntry> listEntry = new List<ClanMemberDEntry>();

    // Use this for initialization
    void Start ()
    {
        // Created before any click is wired, because every handler opens its dialog under this
        // panel.
        pnDlg = NGUITools.AddChild<UIPanel>(gameObject);
        pnDlg.name = "pnDialog";
        pnDlg.cachedTransform.localPosition = new Vector3(0f, 0f, -10f);

        GlobalMethod.RegistObjectMessage(btnInvite.gameObject, gameObject, "OnButtonInvite", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnRecruit.gameObject, gameObject, "OnButtonRecruit", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnRequests.gameObject, gameObject, "OnButtonRequests", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnAnnounce.gameObject, gameObject, "OnButtonAnnounce", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnDismiss.gameObject, gameObject, "OnButtonDismiss", UIButtonMessage.Trigger.OnClick, true);

        UpdateDisplay(null);
    }

    // Update is called once per frame
    void Update ()
    {
    
    }

    void OnButtonInvite()
    {
        UIFloatMenu.Close();

        CMD_G_FightTeamBase fightTeamBase = CurrentClan.GetData<CMD_G_FightTeamBase>(GameConst.FIGHTTEAM_BASE);
        G_FightTeamUpgrade upgrade = FightTeamStructs.GetFightTeamUpgrade(fightTeamBase.iGrade, 1);

        // Invites need a free seat: with 20 members and iPeopleNum 20 the toast shows instead of
        // the dialog.
        if(fightTeamBase.nMember < upgrade.iPeopleNum)
        {
            ClanDlgInvite.Show(pnDlg.gameObject);
        }
        else
        {
            Toast.Show("你的战队已满员，不能邀请成员加入");
        }
    }

    void OnButtonRecruit()
    {
        UIFloatMenu.Close();

        CMD_G_FightTeamBase fightTeamBase = CurrentClan.GetData<CMD_G_FightTeamBase>(GameConst.FIGHTTEAM_BASE);
        G_FightTeamUpgrade upgrade = FightTeamStructs.GetFightTeamUpgrade(fightTeamBase.iGrade, 1);

        // Same capacity rule as inviting, but it gates the recruit dialog.
        if (fightTeamBase.nMember < upgrade.iPeopleNum)
        {
            ClanDlgRecruit.Show(pnDlg.gameObject);
        }
        else
        {
            Toast.Show("你的战队已满员，不能发布招募信息");
        }
    }

    void OnButtonRequests()
    {
        UIFloatMenu.Close();

        ClanDlgRequest.Show(pnDlg.gameObject);
    }

    void OnButtonAnnounce()
    {
        UIFloatMenu.Close();

        ClanDlgAnnounce.Show(pnDlg.gameObject);
    }

    void OnButtonDismiss()
    {
        UIFloatMenu.Close();

        // Accepting routes to SendDismissClan on MasterMessage's object.
        MessageBox.Show(MessageBox.MB.CONFIRM, UILabelEx.Get("[FF8401]解散战队[-]&所有战队成员的贡献度会清空，请慎重考虑！"), MasterMessage.Instance.gameObject, "SendDismissClan");
    }

    protected override IEnumerator InitDisplay()
    {
        yield return null;

        XMap<long, System.ValueType> dictMember = CurrentClan[GameConst.FIGHTTEAM_MEMBER] as XMap<long, System.ValueType>;
        if(dictMember != null)
        {
            UpdateDisplay(dictMember);
        }
        else
        {
            ClanEventSender.Sender.SendClanListMember();
        }
    }

    void PrepareList(XMap<long, System.ValueType> dict)
    {
        string path = "DynamicPrefabs/UIUnit/ClanMemberDEntry";

        // InitList runs only after the ClanMemberDEntry prefab is loaded, since it instantiates
        // that prefab.
        AssetBundleLoader.LoadPrefab(path, (go) =>
        {
            InitList(dict);
        }
        );
    }

    void InitList(XMap<long, System.ValueType> dict)
    {
        int count = 0;

        // Each value is cast to CMD_G_FightTeamMember; any other value type would throw.
        foreach (CMD_G_FightTeamMember info in dict.Values)
        {
            ClanMemberDEntry entry = null;
            if (count < listEntry.Count)
            {
                entry = listEntry[count];
                entry.gameObject.SetActive(true);
            }
            else
            {
                GameObject goEntry = AssetBundleLoader.AddChild("DynamicPrefabs/UIUnit/ClanMemberDEntry", pnClip.gameObject);
                entry = goEntry.GetComponent<ClanMemberDEntry>();
                // Dragging a row scrolls the clipped list panel.
                entry.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = pnClip.GetComponent<UIDraggablePanel>();
                listEntry.Add(entry);
            }

            entry.Init(CurrentClan, info);

            count++;
        }

        // clear the rest
        for (int i = count; i < listEntry.Count; i++)
        {
            listEntry[i].gameObject.SetActive(false);
        }

        //在线的排列在前
        int iOnline = 0;
        // Online members fill slots from y 0 downward in map order, and the next loop appends
        // offline members after them.
        for (int i = 0; i < count; ++i)
        {
            CMD_G_FightTeamMember fightTeamMember = listEntry[i].getData();
            if (ClientData.GetStatus(1, fightTeamMember.iStatus))
            {
                listEntry[i].transform.localPosition = new Vector3(0f, -iOnline * ClanMemberDEntry.Size.y, 0f);
                ++iOnline;
            }
        }

        for (int i = 0; i < count; ++i)
        {
            CMD_G_FightTeamMember fightTeamMember = listEntry[i].getData();
            if (!ClientData.GetStatus(1, fightTeamMember.iStatus))
            {
                listEntry[i].transform.localPosition = new Vector3(0f, -iOnline * ClanMemberDEntry.Size.y, 0f);
                ++iOnline;
            }
        }
    }

    public override void UpdateDisplay(object obj)
    {
        CalcStatus();

        // Button states are set only when obj is null, as on the first draw from Start. Calls
        // carrying the member map leave them as they were.
        if (obj == null)
        {
            UIImageButton[] buttons = new UIImageButton[]{
                btnInvite,btnRecruit,btnRequests,btnAnnounce,btnDismiss };

            foreach (UIImageButton ibtn in buttons)
            {
                if (this.IsClanLeader)
                {
                    ibtn.GetComponent<BoxCollider>().enabled = true;
                    // Leaders get back the button's normal sprite and collider; everyone else gets
                    // bt_hui and no collider.
                    ibtn.target.spriteName = ibtn.normalSprite;
                }
                else
                {
                    ibtn.GetComponent<BoxCollider>().enabled = false;
                    ibtn.target.spriteName = "bt_hui";
                }
            }
        }

        // Only a member map rebuilds the list; null or other objects leave it as it is.
        XMap<long, System.ValueType> dictMember = obj as XMap<long, System.ValueType>;
        if(dictMember != null)
        {
            PrepareList(dictMember);
        }
    }

    public void UpdateDialog()
    {
        // Status is recalculated before the open dialog refreshes, so it reads current values.
        CalcStatus();

        BaseDlg dlg = pnDlg.GetComponentInChildren<BaseDlg>();
        if(dlg)
        {
            dlg.UpdateDisplay();
        }
    }

    public void CloseDialog()
    {
        BaseDlg dlg = pnDlg.GetComponentInChildren<BaseDlg>();
        if(dlg)
        {
            // Asks the open dialog to close itself through its OnClose message.
            dlg.gameObject.SendMessage("OnClose");
        }
    }
}
