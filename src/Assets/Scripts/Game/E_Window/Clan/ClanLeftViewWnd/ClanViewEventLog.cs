/*
 * Reads the log map cached in CurrentClan under FIGHTTEAM_EVENTLOG, or asks ClanEventSender for it
 * when nothing is cached. UpdateDisplay joins the map's entries into one label, one dated line per
 * entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 战队日志: 战队里发生的事(加入、捐献、升级...), 新的在上
/// </summary>
public class ClanViewEventLog : ClanWndView
{
    public UILabel lbLog;

    void Start()
    {
    }

    void Update()
    {
    }

    protected override IEnumerator InitDisplay()
    {
        // Waits one frame before reading the cached clan data.
        yield return null;

        XMap<long, System.ValueType> dict = CurrentClan[GameConst.FIGHTTEAM_EVENTLOG] as XMap<long, System.ValueType>;
        if (dict != null)
        {
            UpdateDisplay(dict);
        }
        else
        {
            ClanEventSender.Sender.SendClanEventLog();
        }
    }

    public override void UpdateDisplay(object obj)
    {
        CalcStatus();

        XMap<long, System.ValueType> dict = obj as XMap<long, System.ValueType>;
        if (dict == null)
        {
            return;
        }
        List<string> lines = new List<string>();
        foreach (CMD_G_FightTeamEventLog log in dict.Values)
        {
            // Inserting at the front reverses the map's enumeration order; the date sits inside an
            // NGUI color tag closed by [-].
            lines.Insert(0, "[692A00]" + GlobalMethod.TotalSecondsToDateString(log.lDate) + "[-] " + ChatBroadcast.ParseTxt(log.cEventDesc));
        }
        lbLog.text = string.Join("\n", lines.ToArray());
    }
}
