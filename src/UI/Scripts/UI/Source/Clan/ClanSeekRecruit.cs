/*
 * Recruiting clans tab. It starts like the other seek tabs: show the cached dictionary, then
 * request the list. After filling pooled entries it sorts only the entries just shown and lays
 * them out left to right in descending CompareTo order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 招募中的战队: 招募信息和申请加入(ClanRecruitEntry), 新的排在前
/// </summary>
public class ClanSeekRecruit : ClanWndSeek {

	void Start () {
	}

	void Update () {
	}

    protected override IEnumerator InitDisplay()
    {
        yield return null;

        CalcStatus();
        XMap<long, System.ValueType> dict = ClanData.GlobalData.GetDict(ClanData.SDIC.FT_RECRUIT);
        if (dict != null)
        {
            UpdateDisplay(dict);
        }
        ClanEventSender.Sender.SendClanListRecruit();
    }

    public override void UpdateDisplay(object obj)
    {
        CalcStatus();

        XMap<long, System.ValueType> dict = obj as XMap<long, System.ValueType>;
        if (dict == null)
        {
            return;
        }
        AssetBundleLoader.LoadPrefab(ClanRecruitEntry.PATH, (go) =>
        {
            nEntry = 0;
            // shown holds only the entries filled in this pass, so hidden pooled entries are
            // neither sorted nor moved.
            List<ClanRecruitEntry> shown = new List<ClanRecruitEntry>();
            foreach (CMD_G_FightTeamRecruit info in dict.Values)
            {
                ClanRecruitEntry entry = null;
                if (nEntry < listEntry.Count)
                {
                    entry = listEntry[nEntry] as ClanRecruitEntry;
                    entry.gameObject.SetActive(true);
                }
                else
                {
                    entry = AssetBundleLoader.AddChild(ClanRecruitEntry.PATH, pnClip.gameObject).GetComponent<ClanRecruitEntry>();
                    entry.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = pnClip.GetComponent<UIDraggablePanel>();
                    listEntry.Add(entry);
                }
                entry.Init(ClanData.GlobalData, info);
                shown.Add(entry);
                nEntry++;
            }
            for (int i = nEntry; i < listEntry.Count; i++)
            {
                listEntry[i].gameObject.SetActive(false);
            }
            // 新发布的招募排在前
            shown.Sort((a, b) => b.CompareTo(a));
            for (int i = 0; i < shown.Count; i++)
            {
                // Positions are set after sorting, not in the fill loop, so x follows the sorted
                // rank rather than the dictionary order.
                shown[i].transform.localPosition = new Vector3(i * ClanRecruitEntry.Size.x, 0f, 0f);
            }
        });
    }
}
