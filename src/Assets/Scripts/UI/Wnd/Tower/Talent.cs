/*
 * A talent node in the talent tree. The ID setter works out the status from player data: active if
 * the talent is owned, locked if its prerequisite from the first table row is not owned, and
 * otherwise available. When the current master window is a MasterTalent, it also repaints the
 * matching child node. The Status setter picks the node's background and state text, using large
 * variants when any table row has a skill. OnClick repaints the previous selection with Refresh,
 * stores this node in the static selection, highlights it with Toggle and shows its tip.
 */
using System.Collections.Generic;

using UnityEngine;

public class Talent : Obj<CMD_G_TalentData>
{
    public static int SelectedID;
	public static GameObject SelectedTalent;

    public UILabel lbState;

    // 天赋的状态(CMD_G_TalentData.iStatus)
    public enum STAT
    {
        Active = 0,     //已激活
        Lock = 1,       //可激活
        Locked = 2,     //未激活(前置天赋未学)
    }

    // 天赋窗口设置的状态(与 STAT 同值): 已学, 下一个可学, 前置未学
    public enum StatusType
    {
        Active = STAT.Active,
        Awaken = STAT.Lock,
        Lock = STAT.Locked,
    }

    /// <summary>
    /// Maps target codes to display names; codes missing from the map, such as 5 to 10, have no
    /// entry.
    /// </summary>
    public static readonly XMap<int, string> TargetMap = new XMap<int, string>() { 
        { 0, "领主"}, { 1, "战士" }, 
        { 2, "法师" }, { 3, "弓箭手" }, { 4, "刺客" },
        { 11, "前军"}, { 12, "中军"}, { 13, "后军"}, {21, "全军"}};

    void Start()
    {
        // The state label starts hidden.
        lbState.alpha = 0;
    }

	void Update()
    {
    }

    void OnClick()
    {
        BaseTip.Hide();
        // The previous node goes back to its plain status look before this node takes over the
        // static selection.
        if (SelectedTalent != null)
        {
            SelectedTalent.GetComponent<Talent>().Refresh();
        }
        SelectedID = Data.iID;
        SelectedTalent = gameObject;
        SelectedTalent.GetComponent<Talent>().Toggle();
        MasterWnd.Wnd.ShowItemTip(this);
    }
    public int ID
    {
        get { return mData.iID; }
        set
        {
            //显示专精升级阻塞节点
            MasterTalent wnd = (MasterWnd.Wnd as MasterTalent);

            mData.iID = value;
            // Starts as available; the checks below may change it to Active or Locked.
            mData.iStatus = (int)STAT.Lock;
            if (PlayerData.MyData.hasData(4, mData.iID))
            {
                mData.iStatus = (int)STAT.Active;
                //显示专精升级阻塞节点
                if (wnd)
                {
                    // The ID setter changes only mData.iStatus and the panel child; this node's
                    // own sprite and label change only when Status is set.
                    wnd.pnTalent.transform.FindChild(mData.iID.ToString()).GetComponentInChildren<UISprite>().spriteName = "bt_qiannengqiu4";
                }
            }
            else
            {
                List<G_TalentStatus> all = new List<G_TalentStatus>();
                ScriptInfo.GetTalentStatus(mData.iID, all);
                // Only the first row's iPrevID is used, and 0 there means the talent has no
                // prerequisite.
                if (all[0].iPrevID != 0)
                {
                    if (!PlayerData.MyData.hasData(4, all[0].iPrevID))
                    {
                        mData.iStatus = (int)STAT.Locked;
                        //显示专精升级阻塞节点
                        if (wnd)
                        {
                            wnd.pnTalent.transform.FindChild(mData.iID.ToString()).GetComponentInChildren<UISprite>().spriteName = "bt_qiannengqiu3";
                        }
                    }
                }
            }
        }
    }
    public int Status
    {
        get
        {
            return mData.iStatus;
        }
        set
        {
            mData.iStatus = value;
            UISprite sp = GetComponentInChildren<UISprite>();
            bool largeBG = false;
            // A large background is used when any row for this talent has a nonzero skill ID.
            List<G_TalentStatus> all = new List<G_TalentStatus>();
            ScriptInfo.GetTalentStatus(mData.iID, all);
            foreach(G_TalentStatus talent in all)
            {
                if (talent.iSkillID != 0)
                {
                    largeBG = true;
                    break;
                }
            }

            switch ((STAT)mData.iStatus)
            {
                case STAT.Active:
                    sp.spriteName = largeBG ? "bt_qiannengqiu1_1" : "bt_qiannengqiu1";
                    lbState.text = "已激活";
                    break;
                // Lock and Locked share a sprite and differ only in their text.
                case STAT.Lock:
                    sp.spriteName = largeBG ? "bt_qiannengqiu1_3" : "bt_qiannengqiu3";
                    lbState.text = "可激活";
                    break;
                case STAT.Locked:
                    sp.spriteName = largeBG ? "bt_qiannengqiu1_3" : "bt_qiannengqiu3";
                    lbState.text = "未激活";
                    break;
            }
            sp.MakePixelPerfect();
        }
    }

    public List<G_TalentStatus> getBase()
    {
        return getBase(mData.iID);
    }

    /// <summary>
    /// On a miss it logs and still returns the empty list.
    /// </summary>
    public static List<G_TalentStatus> getBase(int iTalentID)
    {
        List<G_TalentStatus> all = new List<G_TalentStatus>();
        if (ScriptInfo.GetTalentStatus(iTalentID, all) == 0)
        {
            UnityEngine.Debug.LogError("Can't find talent");
        }
        return all;
    }

    public void Refresh()
    {
        // Assigning Status to itself reruns the setter, which repaints the sprite and text without
        // the selection highlight.
        Status = Status;
    }
    public void Toggle()
    {
        UISprite sp = GetComponentInChildren<UISprite>();

        bool largeBG = false;
        List<G_TalentStatus> all = new List<G_TalentStatus>();
        ScriptInfo.GetTalentStatus(mData.iID, all);
        foreach (G_TalentStatus talent in all)
        {
            if (talent.iSkillID != 0)
            {
                largeBG = true;
                break;
            }
        }

        // A selected active node uses the _2 sprite variants; any other status uses the _4
        // variants.
        if (Status == (int)STAT.Active)
        {
            sp.spriteName = largeBG ? "bt_qiannengqiu1_2":"bt_qiannengqiu2";
        }
        else
        {
            sp.spriteName = largeBG ? "bt_qiannengqiu1_4":"bt_qiannengqiu4";
        }

        sp.MakePixelPerfect();
    }

    public static string GetNameByID(int id)
    {
        List<G_TalentStatus> talents = new List<G_TalentStatus>();
        // Logs and returns the empty string when the ID has no rows; otherwise the name comes from
        // the first row.
        if (ScriptInfo.GetTalentStatus(id, talents) == 0)
        {
            UnityEngine.Debug.LogError("Can't find talent <" + id + ">");
            return string.Empty;
        }

        G_TalentStatus talent = talents[0];
        return Converter.RealTrim(ref talent.strName);
    }
}
