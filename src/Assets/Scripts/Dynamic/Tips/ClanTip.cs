/*
 * Shows a tooltip panel for one clan, with its power, rank, member list, leader avatar and
 * announcement, and a button to ask to join it. Show packs the clan struct and the button flag
 * into a Param and has AssetBundleLoader add the prefab with it. Ready unboxes that Param, calls
 * Init and then OnOpen. Init fills the labels and keeps the clan ID and name. OnButtonRequest
 * later sends those two values in the join request, so Init must run before the button is clicked.
 */
using UnityEngine;

/// <summary>
/// Tips For Clan (Fight Team)
/// </summary>
public class ClanTip : BaseTip
{
	public UILabel lbFlag;
	public UILabel lbClanKey;
	public UILabel lbClanValue;
	public UILabel lbClanName;
	public UILabel lbLevel;
	public UISprite spLeader;
	public UILabel lbMember;
	public UILabel lbMemberList;
	public UILabel lbLeaderName;
	public UILabel lbAnnounce;
	public UIImageButton btnRequest;
	public UIButton btnExit;

	/// <summary>
	/// Set by Init from the clan struct and read only by OnButtonRequest when it builds the join
	/// request.
	/// </summary>
	private uint dwFTID;
	private string cFTName;

#region Private
	//-------------------------------------------------------------------
	private void Start()
	{
		GlobalMethod.RegistObjectMessage(btnRequest.gameObject,
			gameObject,
			"OnButtonRequest",
			UIButtonMessage.Trigger.OnClick);
		// A player who already has clan data sees a greyed button, but the click handler stays
		// registered and shows the "already in a clan" toast instead.
		if (ClanData.MyData != null)
		{
			GlobalMethod.SetImageButtonSkin(btnRequest, "bt_hui", "bt_hui", "bt_hui");
		}

		GlobalMethod.RegistObjectMessage(btnExit.gameObject,
			gameObject,
			"OnClose",
			UIButtonMessage.Trigger.OnClick);
	}

	//-------------------------------------------------------------------
	private void Update()
	{

	}

	//-------------------------------------------------------------------
	private void OnButtonRequest()
	{
		if (ClanData.MyData == null)
		{
			var vr = new G_ValueRange();
			ScriptInfo.GetValueRange((int)SpecialValueRange.SVR_JOIN_TEAM_LV, ref vr);
			// The required level is the range's fMaxVal. For example, with fMaxVal 20 a master of
			// grade 19 gets the toast, while grade 20 sends the request.
			int iCurLv = (int)vr.fMaxVal;

			var obj = new CMD_G_FightTeam_ARG();
			var md = TownMain.GetMasterInfo();
			if (iCurLv > md.iGrade)
			{
				Toast.Show("需要领主等级达到" + (int)vr.fMaxVal, null, "DynamicPrefabs/UIToast/Toast");
			}
			else
			{
				obj.dwUserID = PlayerInfo.m_dwGameID;
				obj.dwFTID = this.dwFTID;
				obj.cFightTeamName = this.cFTName;
				MasterMessage.Send("SendJoinClan",obj);
				// The tip closes itself as soon as the request is sent.
				OnClose();
			}
		}
		else
		{
			Toast.Show("你已经在一个战队中了", null, "DynamicPrefabs/UIToast/Toast");
		}
	}

	public void Init(ref CMD_G_FightTeamInfo clan,bool flag = true)
	{
		dwFTID = clan.dwFTID;
		cFTName = clan.cFightTeamName;

		lbClanName.text = clan.cFightTeamName;
		lbFlag.text = GlobalMethod.GetFirstChar(lbClanName.text);
		// Fighting power, top rank and resource count are stacked in one label, one value per
		// line.
		lbClanValue.text = clan.iFightingPower + "\n" + clan.iTop + "\n" + clan.iResCount;
		lbLevel.text = "[692A00]等级: [-][0E7300]" + clan.iGrade + "[-]";
		lbMemberList.text = string.Empty;
		// Entries with empty names are skipped. Index 0 sets the leader name only when it is
		// non-empty, otherwise lbLeaderName keeps its earlier text.
		for (int i = 0; i < clan.iCount; ++i)
		{
			string name = clan.cMember[i].cName;
			if (!string.IsNullOrEmpty(name))
			{
				if (i == 0)
				{
					lbLeaderName.text = name;
				}

				lbMemberList.text += name + '\n';
			}
		}

		var ft = FightTeamStructs.GetFightTeamUpgrade(clan.iGrade, 1);
		lbMemberList.text = lbMemberList.text.TrimEnd('\n');
		// The count shown is iCount, and the cap comes from the upgrade table row for the clan's
		// grade, for example "5/20".
		lbMember.text = "战队成员: " + clan.iCount + "/" + ft.iPeopleNum;
		lbAnnounce.text = clan.cDescription;

		AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnitAvatar/tx_" + clan.iOccupation, spLeader);

		if (clan.iIcon != 0) // 已经申请过的
		{
			// Disabling the collider stops clicks from reaching the request handler, and the skin
			// and label mark the button as already applied.
			btnRequest.GetComponent<BoxCollider>().enabled = false;
			GlobalMethod.SetImageButtonSkin(btnRequest, "bt_hui", "bt_hui", "bt_hui");
			btnRequest.GetComponentInChildren<UILabel>().text = "已申请";
		}
		// Passing false hides the request button whatever state the code above left it in.
		btnRequest.gameObject.SetActive(flag);
	}

	/// <summary>
	/// Bundles the clan struct and the flag into one object so both fit the single object argument
	/// that AddChild forwards to Ready.
	/// </summary>
	private struct Param
	{
		public CMD_G_FightTeamInfo clan; 
		public bool flag;
	}

	private void Ready(object param)
	{
		var prm = (Param)param;
		var c = prm.clan;
		Init(ref c,prm.flag);

		OnOpen();
	}
#endregion

#region Public
	public static void Show(GameObject parent, ref CMD_G_FightTeamInfo clan,bool flag = true)
	{
		var p = new Param();
		p.clan = clan;
		p.flag = flag;
		AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIToolTip/ClanTip", p);
	}
#endregion

}
