/*
 * Shows the clan invitations sent to the player. InitDisplay waits one frame, shows any cached
 * invite dictionary, then asks the server for a fresh list. UpdateDisplay rebuilds the list once
 * the entry prefab has loaded: it reuses pooled entries from listEntry, creates more only when
 * needed, and hides any surplus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 邀请我的战队: 接受或拒绝(ClanInviteEntry)
/// </summary>
public class ClanSeekInvitation : ClanWndSeek {
    public UILabel lbEmpty;

	void Start () {
	}

	void Update () {
	}

    protected override IEnumerator InitDisplay()
    {
        yield return null;

        CalcStatus();
        XMap<long, System.ValueType> dict = ClanData.GlobalData.GetDict(ClanData.SDIC.FT_INVITTEBE);
        if (dict != null)
        {
            UpdateDisplay(dict);
        }
        ClanEventSender.Sender.SendClanListInvite();
    }

    public override void UpdateDisplay(object obj)
    {
        CalcStatus();

        // Input that is not the invite dictionary leaves the list as it was, after the status has
        // been recalculated.
        XMap<long, System.ValueType> dict = obj as XMap<long, System.ValueType>;
        if (dict == null)
        {
            return;
        }
        lbEmpty.text = dict.Count == 0 ? UILabelEx.Get("没有战队邀请你") : string.Empty;
        AssetBundleLoader.LoadPrefab(ClanInviteEntry.PATH, (go) =>
        {
            // nEntry counts the rows in use. Entries past it are hidden rather than destroyed, so
            // a later refresh can reuse them.
            nEntry = 0;
            foreach (CMD_G_FightTeamInfo info in dict.Values)
            {
                ClanInviteEntry entry = null;
                if (nEntry < listEntry.Count)
                {
                    entry = listEntry[nEntry] as ClanInviteEntry;
                    entry.gameObject.SetActive(true);
                }
                else
                {
                    entry = AssetBundleLoader.AddChild(ClanInviteEntry.PATH, pnClip.gameObject).GetComponent<ClanInviteEntry>();
                    entry.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = pnClip.GetComponent<UIDraggablePanel>();
                    listEntry.Add(entry);
                }
                entry.Init(ClanData.GlobalData, info);
                // Rows stack downward, 100 units apart, in dictionary order.
                entry.transform.localPosition = new Vector3(0f, -nEntry * 100f, 0f);
                nEntry++;
            }
            for (int i = nEntry; i < listEntry.Count; i++)
            {
                listEntry[i].gameObject.SetActive(false);
            }
        });
    }
}
