/*
 * One pending team invitation: Init writes the team's details into colored labels, and the accept
 * and refuse buttons send the player's game id with the team id as SendServedClan or
 * SendRejectClan. Clicking the entry itself opens ClanTip for that team.
 */
using UnityEngine;

public class ClanInviteEntry : ClientEntry<CMD_G_FightTeamInfo>
{
    public const string PATH = "DynamicPrefabs/UIUnit/ClanInviteEntry";

    public UILabel lbFlag;
    public UILabel lbName;
    public UILabel lbPower;
    public UILabel lbLeader;
    public UILabel lbMember;
    public UILabel lbRank;
    public UIImageButton btnAccept;
    public UIImageButton btnRefuse;

    void Start()
    {
        // Routes each button's click to the matching handler on this object.
        GlobalMethod.RegistObjectMessage(btnAccept.gameObject, this.gameObject, "OnButtonAccept", UIButtonMessage.Trigger.OnClick);
        GlobalMethod.RegistObjectMessage(btnRefuse.gameObject, this.gameObject, "OnButtonRefuse", UIButtonMessage.Trigger.OnClick);
    }

    void Update()
    {

    }

    void OnButtonAccept()
    {
        // 同意邀请
        CMD_G_FightTeamInfo arg = getData();

        CMD_G_FightTeam_Served data = new CMD_G_FightTeam_Served();
        data.dwUserID = PlayerInfo.m_dwGameID;
        data.dwFTID = arg.dwFTID;

        MasterMessage.Send("SendServedClan", data);
    }

    void OnButtonRefuse()
    {
        // 拒绝邀请
        CMD_G_FightTeamInfo arg = getData();
        CMD_G_FightTeam_Reject data = new CMD_G_FightTeam_Reject();
        data.dwUserID = PlayerInfo.m_dwGameID;
        data.dwFTID = arg.dwFTID;

        MasterMessage.Send("SendRejectClan", data);
    }

    void OnClick()
    {
        BaseTip.Hide();
        CMD_G_FightTeamInfo arg = getData();
        ClanTip.Show(goTemp, ref arg, true);
    }

    public void Init(ClientData client, CMD_G_FightTeamInfo data)
    {
        // The base Init gets 5 and the team id here, where ClanEntry passes 3 for the same data
        // type.
        Init(client, 5, data.dwFTID);
        G_FightTeamUpgrade gFightJoinInfo = FightTeamStructs.GetFightTeamUpgrade(data.iGrade, 1);

        // The name is used as is, and the flag is its first character.
        lbName.text =  data.cFightTeamName;
        lbFlag.text = GlobalMethod.GetFirstChar(lbName.text);
        lbMember.text = "[692A00]人数：[-][0E7300]" + data.iCount + "/" + gFightJoinInfo.iPeopleNum + "[-]";
        lbRank.text = "[692A00]排名：[-][0E7300]" + data.iTop + "[-]";
        lbPower.text = "[692A00]战斗力：[-][0E7300]" + data.iFightingPower + "[-]";
        // The leader shown is whoever is first in cMember.
        lbLeader.text = "[692A00]队长：[-][0E7300]" + data.cMember[0].cName + "[-]";
    }
}
