using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 加入申请: 申请加入战队的玩家(ClanMemberRequestEntry), 队长批准或拒绝
/// </summary>
public class ClanDlgRequest : BaseDlg
{
    private const float EntryHeight = 50f;

    public UILabel label;
    public UIPanel pnClip;
    public UIButton btnClose;

    List<ClanMemberRequestEntry> listEntry = new List<ClanMemberRequestEntry>();

    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnClose.gameObject, gameObject, "OnClose", UIButtonMessage.Trigger.OnClick, true);

        if (ClanData.MyData.hasData(ClanData.SDIC.REQUEST))
        {
            UpdateDisplay();
        }
        else
        {
            ClanEventSender.Sender.SendClanListRequest();
        }
    }

    void Update()
    {
    }

    public override void UpdateDisplay()
    {
        AssetBundleLoader.LoadPrefab("DynamicPrefabs/UIUnit/ClanMemberRequestEntry", go =>
        {
            XMap<long, ValueType> dict = ClanData.MyData.GetDict(ClanData.SDIC.REQUEST);
            int n = 0;
            if (dict != null)
            {
                foreach (CMD_G_FightTeamMember data in dict.Values)
                {
                    ClanMemberRequestEntry entry = null;
                    if (n < listEntry.Count)
                    {
                        entry = listEntry[n];
                        entry.gameObject.SetActive(true);
                    }
                    else
                    {
                        entry = AssetBundleLoader.AddChild("DynamicPrefabs/UIUnit/ClanMemberRequestEntry", pnClip.gameObject).GetComponent<ClanMemberRequestEntry>();
                        entry.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = pnClip.GetComponent<UIDraggablePanel>();
                        listEntry.Add(entry);
                    }
                    entry.Init(ClanData.MyData, data);
                    entry.cachedTransform.localPosition = new Vector3(0, -n * EntryHeight, 0);
                    n++;
                }
            }
            for (int i = n; i < listEntry.Count; i++)
            {
                listEntry[i].gameObject.SetActive(false);
            }
            label.text = n > 0 ? string.Empty : UILabelEx.Get("没有加入申请");
        });
    }

    public static void Show(GameObject parent)
    {
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIDialog/ClanDlgRequest", null, null);
    }
}
