/*
 * One team in the clan list: it shows the name, a first-letter flag, members against the grade's
 * capacity and the rank, and its join button sends a join request. Joining is refused with a toast
 * when the player already has a team or the master grade is too low; clicking the entry opens
 * ClanTip.
 */
using System;
using UnityEngine;

public class ClanEntry : ClientEntry<CMD_G_FightTeamInfo>
{
    public const string PATH = "DynamicPrefabs/UIUnit/ClanEntry";
    public static Vector2 Size = new Vector2(170, 190);

    public UILabel lbFlag;
    public UILabel lbName;
    public UILabel lbMember; // 当前人数
    public UILabel lbRank; // 排名
    public UIImageButton btnJoin;

    private void Start()
    {
        GlobalMethod.RegistObjectMessage(btnJoin.gameObject, this.gameObject, "OnButtonJoin", UIButtonMessage.Trigger.OnClick);
        // A player already in a team sees a greyed join button; clicking it still runs the
        // handler, which shows a toast.
        if (ClanData.MyData != null)
        {
            GlobalMethod.SetImageButtonSkin(btnJoin, "bt_hui", "bt_hui", "bt_hui");
        }
    }

    private void Update()
    {
   
    }

    void OnButtonJoin()
    {
        if(ClanData.MyData == null)
        {
            G_ValueRange gvalue = new G_ValueRange();
            // The required master grade is the max value of value range 909, truncated to an int.
            ScriptInfo.GetValueRange(909, ref gvalue);
            int level = (int)gvalue.fMaxVal;
            CMD_G_MasterData data = TownMain.GetMasterInfo();
            if (level > data.iGrade)
            {
                Toast.Show("需要领主等级达到" + (int)gvalue.fMaxVal);
            }
            else
            {
                CMD_G_FightTeamInfo info = getData();

                // The request carries the player's game id plus the team id and name from this
                // entry's data.
                CMD_G_FightTeam_ARG arg = new CMD_G_FightTeam_ARG();
                arg.dwUserID = PlayerInfo.m_dwGameID;
                arg.dwFTID = info.dwFTID;
                arg.cFightTeamName = info.cFightTeamName;

                MasterMessage.Send("SendJoinClan", arg);
            }
        }
        else
        {
            Toast.Show("你已经在一个战队中了");
        }
    }

    void OnClick()
    {
        BaseTip.Hide();
        CMD_G_FightTeamInfo arg = getData();
        ClanTip.Show(goTemp, ref arg, true);
    }

    public bool isFull()
    {
        CMD_G_FightTeamInfo data = getData();
        // Capacity is iPeopleNum of the upgrade row for the team's grade; a count equal to it
        // counts as full, e.g. 20 of 20.
        G_FightTeamUpgrade gFightJoinInfo = FightTeamStructs.GetFightTeamUpgrade(data.iGrade, 1);
        return data.iCount >= gFightJoinInfo.iPeopleNum;
    }

    public void Init(ClientData client, CMD_G_FightTeamInfo data)
    {
        Init(client, 3, data.dwFTID);
        G_FightTeamUpgrade gFightJoinInfo = FightTeamStructs.GetFightTeamUpgrade(data.iGrade, 1);
        lbName.text = Converter.RealTrim(ref data.cFightTeamName);
        lbFlag.text = GlobalMethod.GetFirstChar(lbName.text);
        lbMember.text = "[692A00]" + UILabelEx.Get("人数：") + "[-][0E7300]" + data.iCount + "/" + gFightJoinInfo.iPeopleNum + "[-]";
        lbRank.text = "[692A00]" + UILabelEx.Get("排名：") + "[-][0E7300]" + data.iTop + "[-]";
        // A non-zero iIcon is taken as already applied: the button loses its collider, turns grey
        // and gets a new caption.
        if (data.iIcon != 0)
        {
            btnJoin.GetComponent<BoxCollider>().enabled = false;
            GlobalMethod.SetImageButtonSkin(btnJoin, "bt_hui", "bt_hui", "bt_hui");
            btnJoin.GetComponentInChildren<UILabel>().text = UILabelEx.Get("已申请"); ;
        }
    }
}
