/*
 * Clan browsing tab. InitDisplay shows the cached search dictionary, then requests the list. The
 * search button sends a name query, and the create button opens a creation dialog in a child
 * panel. UpdateDisplay accepts either one team info, which refreshes the matching visible entry in
 * place, or a full dictionary. A dictionary rebuilds the row with pooled entries and hides the
 * rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 战队列表: 浏览、按名字搜索、申请加入(ClanEntry), 创建战队
/// </summary>
public class ClanSeekList : ClanWndSeek {
    public UIInput inputName;
    public UIImageButton btnSearch;
    public UIImageButton btnCreate;
    UIPanel pnDlg;

	void Start () {
        GlobalMethod.RegistObjectMessage(btnSearch.gameObject, gameObject, "OnButtonSearch", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnCreate.gameObject, gameObject, "OnButtonCreate", UIButtonMessage.Trigger.OnClick, true);

        // Dialogs are added under this panel rather than under the list, so they live apart from
        // the pooled entries.
        pnDlg = NGUITools.AddChild<UIPanel>(gameObject);
        pnDlg.name = "pnDialog";
        pnDlg.cachedTransform.localPosition = new Vector3(0f, 0f, -10f);
	}

	void Update () {
	}

    protected override IEnumerator InitDisplay()
    {
        yield return null;

        CalcStatus();
        XMap<long, System.ValueType> dict = ClanData.GlobalData.GetDict(ClanData.SDIC.FT_SEARCH);
        if (dict != null)
        {
            UpdateDisplay(dict);
        }
        ClanEventSender.Sender.SendClanList();
    }

    void OnButtonSearch()
    {
        // Trim turns a whitespace-only name into an empty one, which is rejected with a toast
        // before any request goes out.
        string name = inputName.text.Trim();
        if (string.IsNullOrEmpty(name))
        {
            Toast.Show(UILabelEx.Get("请输入战队名称！"));
            return;
        }
        ClanEventSender.Sender.SendSearchClan(name);
    }

    void OnButtonCreate()
    {
        // A non-null MyData means the player already belongs to a clan, so the dialog is not
        // opened.
        if (ClanData.MyData != null)
        {
            Toast.Show(UILabelEx.Get("你已经在一个战队中了"));
            return;
        }
        AssetBundleLoader.AddChild(pnDlg.gameObject, "DynamicPrefabs/UIDialog/ClanDlgCreate");
    }

    public override void UpdateDisplay(object obj)
    {
        CalcStatus();

        // A single team info only updates active entries whose dwFTID matches, and hidden pooled
        // entries are left alone. No layout change happens here.
        if (obj is CMD_G_FightTeamInfo)
        {
            // 一个战队的信息变了(已申请)
            CMD_G_FightTeamInfo info = (CMD_G_FightTeamInfo)obj;
            foreach (Unit unit in listEntry)
            {
                ClanEntry entry = unit as ClanEntry;
                // The bool test on entry is Unity's object check. It rejects a failed cast as well
                // as a destroyed object.
                if (entry && entry.gameObject.activeSelf && entry.getData().dwFTID == info.dwFTID)
                {
                    entry.Init(ClanData.GlobalData, info);
                }
            }
            return;
        }

        XMap<long, System.ValueType> dict = obj as XMap<long, System.ValueType>;
        if (dict == null)
        {
            return;
        }
        AssetBundleLoader.LoadPrefab(ClanEntry.PATH, (go) =>
        {
            nEntry = 0;
            foreach (CMD_G_FightTeamInfo info in dict.Values)
            {
                ClanEntry entry = null;
                if (nEntry < listEntry.Count)
                {
                    entry = listEntry[nEntry] as ClanEntry;
                    entry.gameObject.SetActive(true);
                }
                else
                {
                    entry = AssetBundleLoader.AddChild(ClanEntry.PATH, pnClip.gameObject).GetComponent<ClanEntry>();
                    entry.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = pnClip.GetComponent<UIDraggablePanel>();
                    listEntry.Add(entry);
                }
                entry.Init(ClanData.GlobalData, info);
                // Entries run left to right, spaced by ClanEntry.Size.x, in dictionary order.
                entry.transform.localPosition = new Vector3(nEntry * ClanEntry.Size.x, 0f, 0f);
                nEntry++;
            }
            for (int i = nEntry; i < listEntry.Count; i++)
            {
                listEntry[i].gameObject.SetActive(false);
            }
        });
    }
}
