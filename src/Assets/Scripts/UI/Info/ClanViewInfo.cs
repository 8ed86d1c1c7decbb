/*
 * Builds the clan information tab. It fills labels from the team's base record, shows donation
 * progress toward the next grade, the rank-change arrow and the newest event log entry, and then
 * lays out a pooled member list. Start wires the buttons to handlers by name, greys out the
 * announcement button for anyone but the leader, creates a child panel for sub-dialogs, and draws
 * once with no member data. InitDisplay waits a frame, then either redraws with the cached member
 * map or asks the server for it. The guide arrow is paused in Awake and resumed only after cached
 * members are drawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClanViewInfo : ClanWndView
{
    public UILabel lbFlag;
    public UILabel lbName;
    public UILabel lbLeader;
    public UILabel lbRank;
    public UILabel lbMember;
    public UILabel lbFood;
    public UILabel lbItemRes;
    public UILabel lbPower;
    public UILabel lbLevel;
    public UILabel lbAnnounce;
    public UILabel lbEventLog;
    public UIImageButton btnViewSpot;
    public UIImageButton btnOtherClan;
    public UIImageButton btnDonate;
    public UIImageButton btnQuitClan;
    public UIImageButton btnUpGrade;
    public UIImageButton btnRelic;
    public UIImageButton btnAnnounce;
    public UISprite m_spArrow;
    UIPanel pnDlg;
    /// <summary>
    /// Pool of member rows reused across refreshes. Rows are only deactivated, never destroyed, so
    /// its length is the largest member count drawn so far.
    /// </summary>
    List<ClanMemberEntry> listEntry = new List<ClanMemberEntry>();

    void Awake()
    {
        // Paired with GuideArrow.Continue in InitDisplay, which runs only when the member map is
        // already cached.
        GuideArrow.Pause();
    }

    // Use this for initialization
    void Start ()
    {
        // Each call routes the button's OnClick to the method named by the string on this object,
        // so the string must match a handler name below.
        GlobalMethod.RegistObjectMessage(btnViewSpot.gameObject, gameObject, "OnButtonViewSpot", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnOtherClan.gameObject, gameObject, "OnButtonOtherClan", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnDonate.gameObject, gameObject, "OnButtonDonate", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnQuitClan.gameObject, gameObject, "OnButtonQuit", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnUpGrade.gameObject, gameObject, "OnButtonUpGrade", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnRelic.gameObject, gameObject, "OnButtonRelic", UIButtonMessage.Trigger.OnClick, true);
        GlobalMethod.RegistObjectMessage(btnAnnounce.gameObject, gameObject, "OnButtonAnnounce", UIButtonMessage.Trigger.OnClick, true);

        // Non-leaders get the grey skin and a disabled collider, so OnButtonAnnounce can't fire
        // for them.
        if (!ClanData.MyData.IsClanLeader(PlayerData.MyData.UserID))
        {
            GlobalMethod.SetImageButtonSkin(btnAnnounce, "bt_hui", "bt_hui", "bt_hui");
            btnAnnounce.collider.enabled = false;
        }

        // Host panel for dialogs opened from this view, offset to z -10. UpdateDialog looks for
        // the open dialog beneath it.
        pnDlg = NGUITools.AddChild<UIPanel>(gameObject);
        pnDlg.name = "pnDialog";
        pnDlg.cachedTransform.localPosition = new Vector3(0f, 0f, -10f);

        // With null, InitMembers finds no member map and leaves the rows as they are. Rows come
        // from InitDisplay or a later call that passes the map.
        UpdateDisplay(null);
    }

    // Update is called once per frame
    void Update ()
    {
    
    }

    void OnButtonViewSpot()
    {
        UIFloatMenu.Close();

        ClanDlgSpot.Show(pnDlg.gameObject);
    }

    void OnButtonOtherClan()
    {
        MasterWnd.CreateNew("WndClanList", null, null);
    }

    void OnButtonDonate()
    {
        UIFloatMenu.Close();

        ClanDlgDonate.Show(pnDlg.gameObject);
    }

    void OnButtonQuit()
    {
        UIFloatMenu.Close();

        // The leader is stopped here when the record's dwBossUID equals the player's game ID, and
        // never sees the confirmation.
        CMD_G_FightTeamBase fightTeamBase = CurrentClan.GetData<CMD_G_FightTeamBase>(GameConst.FIGHTTEAM_BASE);
        if(fightTeamBase.dwBossUID == PlayerInfo.m_dwGameID)
        {
            MessageBox.Show(MessageBox.MB.ERR, UILabelEx.Get("[FF0000]出错了！[-]&队长不能退出战队。"));
            return;
        }

        // Accepting routes to SendQuitClan on MasterMessage's object; this view does not send the
        // quit itself.
        MessageBox.Show(MessageBox.MB.CONFIRM, UILabelEx.Get("[FF8401]退出战队[-]&当前贡献度会清空，请慎重考虑！"), MasterMessage.Instance.gameObject, "SendQuitClan");
    }

    void OnButtonUpGrade()
    {
        ClanDlgFightTeamUpgrade.Create(pnDlg.gameObject);
    }

    void OnButtonRelic()
    {
        CMD_G_FightTeamBase fightTeamBase = ClanData.MyData.GetData<CMD_G_FightTeamBase>();
        // Looks up the upgrade row for the team's current grade, with category argument 1, as the
        // other lookups in this tab do.
        G_FightTeamUpgrade baseboss = FightTeamStructs.GetFightTeamUpgrade(fightTeamBase.iGrade, 1);

        // If the current grade already opens the boss, entry also needs building 107 built (grade
        // above 0).
        if(baseboss.iOpenBoss != 0)
        {
            if(BuildingManager.GetBuildingData(107).iBuildingGrade > 0)
            {
                // Queues a two-step guide, first an arrow with an empty path and then one at
                // building 107, centres the city on that building and closes this window.
                GuideArrow.Clear();
                GuideArrow.Insert(GuideStatus.Success, string.Empty, "OnClick", null, 6f, GuideMark.ArrowLayout.Hori);
                GuideArrow.Insert(GuideStatus.Success, "PanelGame/City/BuildingList/107Zaowuzhuyiji", "OnClick", null, 6f, GuideMark.ArrowLayout.Vert);
                GuideArrow.Ready();

                ScenceMoveScript.MoveChildeToCenter("PanelGame/City/BuildingList/107Zaowuzhuyiji");

                OnClose();
            }
            else
            {
                Toast.Show(UILabelEx.Get("需要拥有造物主遗迹才可进入幻境"));
            }
        }
        else
        {
            // Otherwise it walks upward from the current grade to the first row with iOpenBoss
            // set, and reports that row's iTeamGrade. For example, at grade 3 with rows 3 and 4
            // closed and row 5 open, the toast names row 5's team grade. A failed lookup past the
            // last row logs an error and ends the loop.
            int iGrade = fightTeamBase.iGrade;

            while (true)
            {
                // A fresh struct on each pass, so no field of the previous grade's row carries
                // over.
                G_FightTeamUpgrade fight_upgrade = new G_FightTeamUpgrade();

                if (FightTeamStructs.G_GetFightTeamUpgrade(iGrade, 1, ref fight_upgrade) == 0)
                {
                    Debug.LogError("Find FightTeam boss by FightTeam grade fail!!");
                    break;
                }
                else
                {
                    if (fight_upgrade.iOpenBoss != 0)
                    {
                        //提示玩家至少要多少等级的战队boss才可以开放
                        Toast.Show(UILabelEx.Format("需要战队等级达到{0}才可进入幻境", fight_upgrade.iTeamGrade));
                        break;
                    }
                    else
                    {
                        ++iGrade;
                    }
                }
            }
        }
    }

    void OnButtonAnnounce()
    {
        UIFloatMenu.Close();

        ClanDlgAnnounce.Show(pnDlg.gameObject);
    }

    void PrepareList(object obj)
    {
        string path = "DynamicPrefabs/UIUnit/ClanMemberEntry";

        // InitMembers runs only in the load callback, because AssetBundleLoader.AddChild below
        // needs the entry prefab loaded.
        AssetBundleLoader.LoadPrefab(path, (go) =>
        {
            InitMembers(obj);
        }
        );
    }

    void InitMembers(object obj)
    {
        // A null argument, or one that isn't a member map, skips the whole rebuild.
        XMap<long, System.ValueType> dictMember = obj as XMap<long, System.ValueType>;
        if(dictMember != null)
        {
            int count = 0;

            // The foreach casts each map value to CMD_G_FightTeamMember, so a value of any other
            // type would throw.
            foreach (CMD_G_FightTeamMember info in dictMember.Values)
            {
                ClanMemberEntry entry = null;
                // Reuses pooled rows first and instantiates new ones only when the map holds more
                // members than the pool.
                if (count < listEntry.Count)
                {
                    entry = listEntry[count];
                    entry.gameObject.SetActive(true);
                }
                else
                {
                    GameObject goEntry = AssetBundleLoader.AddChild("DynamicPrefabs/UIUnit/ClanMemberEntry", pnClip.gameObject);
                    entry = goEntry.GetComponent<ClanMemberEntry>();
                    // Lets a drag on a row scroll the clipped draggable panel.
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
            // Two passes give online members the top slots in map order, then offline members
            // continue below. For example, with A offline and B and C online, B sits at y 0, C at
            // -Size.y and A at -2*Size.y.
            for(int i = 0; i < count; ++i)
            {
                CMD_G_FightTeamMember fightTeamMember = listEntry[i].getData();
                if(ClientData.GetStatus(1, fightTeamMember.iStatus))
                {
                    listEntry[i].transform.localPosition = new Vector3(0f, -iOnline * ClanMemberEntry.Size.y, 0f);
                    ++iOnline;
                }
            }

            for (int i = 0; i < count; ++i)
            {
                CMD_G_FightTeamMember fightTeamMember = listEntry[i].getData();
                if (!ClientData.GetStatus(1, fightTeamMember.iStatus))
                {
                    listEntry[i].transform.localPosition = new Vector3(0f, -iOnline * ClanMemberEntry.Size.y, 0f);
                    ++iOnline;
                }
            }
        }
    }

    protected override IEnumerator InitDisplay()
    {
        // Waits one frame before reading the member map.
        yield return null;

        // If the member map isn't cached yet, only the request is sent and nothing is drawn here.
        XMap<long, System.ValueType> dictMember = CurrentClan[GameConst.FIGHTTEAM_MEMBER] as XMap<long, System.ValueType>;
        if(dictMember != null)
        {
            UpdateDisplay(dictMember);
            GuideArrow.Continue();
        }
        else
        {
            ClanEventSender.Sender.SendClanListMember();
        }
    }

    public override void UpdateDisplay(object obj)
    {
        CalcStatus();

        CMD_G_FightTeamBase fightTeamBase = CurrentClan.GetData<CMD_G_FightTeamBase>(GameConst.FIGHTTEAM_BASE);

        G_FightTeamUpgrade baseUpgrade = FightTeamStructs.GetFightTeamUpgrade(fightTeamBase.iGrade, 1);

        lbName.text = UILabelEx.Get(Converter.RealTrim(ref fightTeamBase.cFightTeamName));
        // The flag shows the first character of the already converted team name.
        lbFlag.text = GlobalMethod.GetFirstChar(lbName.text);
        // Each stat uses a brown caption and a green value.
        lbRank.text = "[692A00]" + UILabelEx.Get("排名:") + "[-]" + "[0E7300]" + fightTeamBase.iTop + "[-]";
        // Capacity comes from iPeopleNum in the current grade's upgrade row.
        lbMember.text = "[692A00]" + UILabelEx.Get("成员:") + "[-]" + "[0E7300]" + fightTeamBase.nMember + "/" + baseUpgrade.iPeopleNum + "[-]";
        lbFood.text = "[692A00]" + UILabelEx.Get("资源:") + "[-]" + "[0E7300]" + fightTeamBase.iResource + "[-]";
        lbLevel.text = "[692A00]" + UILabelEx.Get("等级:") + "[-]" + "[0E7300]" + fightTeamBase.iGrade + "[-]";
        lbLeader.text = "[692A00]" + UILabelEx.Get("队长:") + "[-]" + "[0E7300]" + UILabelEx.Get(fightTeamBase.cBossName) + "[-]";
        lbPower.text = "[692A00]" + UILabelEx.Get("战斗力:") + "[-]" + "[0E7300]" + fightTeamBase.iFightingPower + "[-]";
        lbAnnounce.text = fightTeamBase.cDescription;

        G_FightTeamUpgrade upgrade = new G_FightTeamUpgrade();
        // Donation targets come from the next grade's row. When that lookup returns 0, the current
        // grade's row is used instead.
        if(FightTeamStructs.G_GetFightTeamUpgrade(fightTeamBase.iGrade + 1, 1, ref upgrade) == 0)
        {
            //当前已经为最高级，直接获取当前级的配置
            FightTeamStructs.G_GetFightTeamUpgrade(fightTeamBase.iGrade, 1, ref upgrade);
        }

        List<G_Resource> listResource = new List<G_Resource>();
        List<G_Resource> listItem = new List<G_Resource>();

        GlobalMethod.PickCostReward(upgrade.iItemGroupID, listResource, listItem);

        // Takes the item-resource entry of the row's cost group with its sign flipped; if several
        // match, the last one wins, and with none it stays 0.
        int iRestCount = 0;
        foreach(G_Resource res in listResource)
        {
            if(res.iID == (int)PropertyType.ITEMRESOURCE)
            {
                iRestCount = -1 * res.iCount;
            }
        }
        
        // Shows donated count over required. The required part shows "-" when the chosen row's
        // iTeamGrade equals the current grade.
        lbItemRes.text = string.Format("[692A00]{0}: [-]", UILabelEx.Get(Converter.Bytes2String((Item.GetBase(ClanDlgDonate.ClanDonateItemID)).szName)))
                         + "[0E7300]" + fightTeamBase.iItemCount + "/" + ((fightTeamBase.iGrade == upgrade.iTeamGrade) ? ("-") : iRestCount.ToString()) + "[-]";

        // For example, iTop 5 and iPrevTop 8 give -3 and the win_jiantou1 sprite; a positive
        // difference uses win_jiantou2, and zero hides the arrow.
        int diffRank = fightTeamBase.iTop - fightTeamBase.iPrevTop;

        if (diffRank == 0)
        {
            this.m_spArrow.gameObject.SetActive(false);
        }
        else
        {
            this.m_spArrow.gameObject.SetActive(true);
            this.m_spArrow.spriteName = diffRank > 0 ? "win_jiantou2" : "win_jiantou1";
        }
        
        XMap<long, System.ValueType> dictEventLog = CurrentClan.GetDict(GameConst.FIGHTTEAM_EVENTLOG);

        if(dictEventLog.Count > 0)
        {
            // Only the entry at index Count - 1 of the event-log map is shown.
            CMD_G_FightTeamEventLog fightTeamEventLog = (CMD_G_FightTeamEventLog)dictEventLog[dictEventLog.Count - 1];
            string sInfo = ChatBroadcast.ParseTxt(fightTeamEventLog.cEventDesc);
            lbEventLog.text = UITextListEx.DeleteKeyWord(sInfo, lbEventLog);

            //替换成橘黄色
            lbEventLog.text = lbEventLog.text.Replace("[00FF00]", "[A75301]");
            // Both highlight colours are recoloured after keyword stripping, so the replacements
            // apply to the final text.
            lbEventLog.text = lbEventLog.text.Replace("[FFF600]", "[A75301]");
        }
        else
        {
            lbEventLog.text = string.Empty;
        }

        // Called last, so the labels refresh even when obj is null and the list is left unchanged.
        PrepareList(obj);
    }

    public void UpdateDialog()
    {
        // Refreshes whichever dialog is open under pnDlg; with none open nothing happens.
        BaseDlg dlg = pnDlg.GetComponentInChildren<BaseDlg>();
        if(dlg)
        {
            dlg.UpdateDisplay();
        }
    }
}
