/*
 * Shows one recruiting clan as a card with a join button, plus a tip shown on click. Start wires
 * the join button. OnButtonJoin either refuses with a toast or sends a join request, after a level
 * check against value range 909. OnClick reinterprets the recruit record as a clan info record and
 * shows it in ClanTip. CompareTo orders cards by iNew, and Init fills the card text and locks the
 * button once iIcon is set.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

public class ClanRecruitEntry : ClientEntry<CMD_G_FightTeamRecruit>
{
    public const string PATH = "DynamicPrefabs/UIUnit/ClanRecruitEntry";

    #region Properties

    public static Vector2 Size = new Vector2(170, 380);

    #endregion
	
	#region UI

    public UILabel lbFlag;
    public UILabel lbName;
    public UILabel lbMember;
    public UILabel lbRank;
    public UILabel lbRecruitInfo;
    public UIImageButton btnJoin;
	
	#endregion
	
    #region Mono

    void Start()
    {
        GlobalMethod.RegistObjectMessage(btnJoin.gameObject, gameObject, "OnButtonJoin", UIButtonMessage.Trigger.OnClick, true);
        // When the viewer is already in a clan, only the skin is greyed and the collider stays on.
        // OnButtonJoin still runs and shows a toast.
        if (ClanData.MyData != null)
        {
            GlobalMethod.SetImageButtonSkin(btnJoin, "bt_hui", "bt_hui", "bt_hui");
        }
    }

    void Update()
    {
    
    }
	
	void OnButtonJoin()
	{
	    if (ClanData.MyData == null)
	    {
	        G_ValueRange valRange = new G_ValueRange();
	        ScriptInfo.GetValueRange(909, ref valRange);
	        // fMaxVal is truncated to an int. For example, 20.0 gives 20: a master at grade 19
	        // sees the toast, while grade 20 goes on to send.
	        int tLevel = (int) valRange.fMaxVal;
	        CMD_G_MasterData master = TownMain.GetMasterInfo();
	        if (tLevel > master.iGrade)
	        {
                Toast.Show(UILabelEx.Format("需要领主等级达到{0}", (int)valRange.fMaxVal));
	        }
	        else
	        {
	            var data = getData();
	            CMD_G_FightTeam_ARG temp = new CMD_G_FightTeam_ARG()
	            {
	                dwUserID = PlayerInfo.m_dwGameID,
	                dwFTID = data.dwFTID,
                    cFightTeamName = data.cFightTeamName
	            };
	            MasterMessage.Send("SendJoinClan", temp);
	        }
	    }
	    else
	    {
	        Toast.Show(UILabelEx.Get("你已经在一个战队中了"));
	    }
	}

    void OnClick()
    {
        BaseTip.Hide();
        CMD_G_FightTeamInfo info = new CMD_G_FightTeamInfo();
        var tempData = getData();
        // NOTE: two structures share the same data, do converts
        byte[] intmp = Converter.Struct2Bytes<CMD_G_FightTeamRecruit>(tempData);
        byte[] outtmp = new byte[Marshal.SizeOf(typeof(CMD_G_FightTeamInfo))];
        Array.Copy(intmp, outtmp, outtmp.Length);
        info = Converter.Bytes2Struct<CMD_G_FightTeamInfo>(outtmp);
        ClanTip.Show(Unit.goTemp, ref info, true);
    }
	
	#endregion
	
	#region Custom

	public override int CompareTo(object obj)
	{
	    ClanRecruitEntry temp = obj as ClanRecruitEntry;
	    if (temp)
	    {
	        // Sorts ascending by iNew: a card with iNew 1 compared with one at 0 returns 1 and
	        // sorts after it. Comparing with anything that is not a ClanRecruitEntry throws.
	        return getData().iNew - temp.getData().iNew;
	    }
	    else
	    {
	        throw new ArgumentException("obj is NOT a ClanRecruitEntry");
	    }
	}
	
    public void Init(ClientData client, CMD_G_FightTeamRecruit data)
    {
        Init(client, 4, data.dwFTID);

        lbName.text = Converter.RealTrim(ref data.cFightTeamName);
        lbFlag.text = GlobalMethod.GetFirstChar(lbName.text);
        // Shows, for example, "人数：3/6"; the maximum is fixed at 6 here.
        lbMember.text = UILabelEx.Get("人数：") + data.iCount + "/" + 6;
        lbRank.text = UILabelEx.Get("排名：") + data.iTop;
        Debug.Log(data.iNew);
        // An iNew of 1 replaces the clan's recruit text with a fixed welcome line.
        lbRecruitInfo.text = data.iNew == 1 ? UILabelEx.Get("欢迎来到部落！") : Converter.RealTrim(ref data.cRecruit);
        // A non-zero iIcon marks the card as already applied, so the button is disabled and
        // relabelled.
        if (data.iIcon != 0)
        {
            btnJoin.GetComponent<BoxCollider>().enabled = false;
            GlobalMethod.SetImageButtonSkin(btnJoin, "bt_hui", "bt_hui", "bt_hui");
            btnJoin.GetComponentInChildren<UILabel>().text = UILabelEx.Get("已申请");
        }
    }
	
	#endregion
}
