/*
 * Tracks town treasure chests in a static map keyed by event ID. CreateTreasure reuses or creates
 * a GameObject holding this component and stores the event index on it. A click either opens a
 * two-choice question, whose choice becomes the reward ID, or requests the reward directly. The
 * chest is removed and destroyed when GetTreasureAward arrives or when the event times out. A
 * separate static list of event indices is kept with add and remove that ignore duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 城内的宝箱事件：按事件ID登记，事件完成或超时时移除
/// </summary>
public class Treasure : MonoBehaviour
{
    static List<int> s_eventIndex = new List<int>();                        //已出现的事件序号
    static Dictionary<int, Treasure> s_treasures = new Dictionary<int, Treasure>();  //事件ID -> 宝箱

    public int iEventID;
    public int iEventIndex;
    public int iAwardID;

    public static void AddEventIndex(int index)
    {
        if (!s_eventIndex.Contains(index)) s_eventIndex.Add(index);
    }

    public static void RemoveEventIndex(int index)
    {
        s_eventIndex.Remove(index);
    }

    /// <summary>
    /// Reusing an existing chest keeps one object per event ID; a repeat call only overwrites its
    /// index.
    /// </summary>
    public static Treasure CreateTreasure(int eventID, int index)
    {
        Treasure t = GetEventTreasure(eventID);
        if (t == null)
        {
            GameObject go = new GameObject("Treasure" + eventID);
            t = go.AddComponent<Treasure>();
            s_treasures[eventID] = t;
        }
        t.iEventID = eventID;
        t.iEventIndex = index;
        return t;
    }

    public static Treasure GetEventTreasure(int eventID)
    {
        Treasure t;
        return s_treasures.TryGetValue(eventID, out t) ? t : null;
    }

    // 领取奖励：宝箱消失
    public static void GetTreasureAward(int eventID, int awardID)
    {
        Treasure t = GetEventTreasure(eventID);
        // An unknown event ID is ignored, so a late or repeated award message does nothing.
        if (t == null) return;
        t.iAwardID = awardID;
        Remove(eventID);
    }

    // 点宝箱：事件有问答时二选一(选项即奖励)，没有时直接领奖 (同城里工人的事件)
    void OnClick()
    {
        G_Event ev = new G_Event();
        ScriptInfo.GetEvent(iEventID, ref ev);
        string strDialog = Converter.Bytes2String(ev.cDialog);
        // With no dialog text the stored iAwardID is sent, which is 0 unless it was set earlier.
        if (strDialog == string.Empty)
            ApplyAward(iAwardID);
        else
            SelectBox.CreateEventQ(Converter.Bytes2String(ev.cName), strDialog, Converter.Bytes2String(ev.cChoice1), Converter.Bytes2String(ev.cChoice2),
                gameObject, "SelectButtonA", gameObject, "SelectButtonB");
    }

    /// <summary>
    /// Choice A maps to reward 0 and choice B to reward 1.
    /// </summary>
    void SelectButtonA()
    {
        ApplyAward(0);
    }

    void SelectButtonB()
    {
        ApplyAward(1);
    }

    void ApplyAward(int awardID)
    {
        iAwardID = awardID;
        // The request carries the event index, not the event ID, tagged with the treasure event
        // type.
        EventNetMsg.SendApplyEventAward(iEventIndex, iAwardID, (int)ENUM_EventType.EVENT_TREASURE);
    }

    public static void EventTimeOut(int eventID)
    {
        Remove(eventID);
    }

    static void Remove(int eventID)
    {
        Treasure t = GetEventTreasure(eventID);
        // The map entry is dropped first, so lookups stop finding the chest even though Unity
        // destroys the object only at the end of the frame.
        s_treasures.Remove(eventID);
        if (t != null) Destroy(t.gameObject);
    }
}
