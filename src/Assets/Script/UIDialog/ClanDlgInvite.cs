/*
 * Clan invite dialog with two tabs chosen by checkboxes: online and offline friends, or a
 * server-supplied list of random players. Switching tabs or calling `UpdateDisplay` runs
 * `OnActivate(true)`, which hides all rows and then rebuilds the chosen list only after the row
 * prefab has loaded. Row objects in `listEntry` are pooled by index, reused on each rebuild, and
 * surplus rows are hidden. The random tab asks the server for players when the clan has no list
 * yet, and refresh asks again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ClanDlgInvite : BaseDlg
{
    private delegate void DelegateList();

	public UILabel label;
	public UIPanel pnClip;
	UIDraggablePanel draggablePanel;
	public UIImageButton btnInvite;
    public UIImageButton btnRefresh;
	public UIButton btnClose;
	public UICheckbox[] cks;
	
	List<ClanMemberInviteEntry> listEntry = new List<ClanMemberInviteEntry>();
	// Use this for initialization
	void Start()
	{
		GlobalMethod.RegistObjectMessage(btnClose.gameObject, gameObject, "OnClose", UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(btnInvite.gameObject, gameObject, "OnButtonInvite", UIButtonMessage.Trigger.OnClick);
		GlobalMethod.RegistObjectMessage(btnRefresh.gameObject, gameObject, "OnButtonRefresh", UIButtonMessage.Trigger.OnClick);

		draggablePanel = pnClip.GetComponent<UIDraggablePanel>();
		draggablePanel.dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;
		btnInvite.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
	
	}

	/// <summary>
	/// Unchecked events are ignored, so one tab switch builds a list only once. The first checked
	/// box wins: the one named `ckFriend` shows friends, and any other shows random players.
	/// </summary>
	void OnActivate(bool bChecked)
	{
		if (bChecked == false)
			return;
		foreach (UICheckbox ck in cks)
		{
			if (ck.isChecked)
			{
				foreach (ClanMemberInviteEntry entry in listEntry)
					entry.gameObject.SetActive(false);
				if (ck.name == "ckFriend")
					PrepareList(listFriends);
				else
					PrepareList(listRandom);
				break;
			}
		}
	}

	/// <summary>
	/// Reuses pooled row `n` or creates a new one that can drag the panel, then stacks rows
	/// downward by the entry height: row 2 sits at y = -2 * `Size.y`.
	/// </summary>
	void InitEntry(ClientData client, int id, CMD_G_PlayerData data, int n)
	{
		ClanMemberInviteEntry entry = null;
		if (n < listEntry.Count)
		{
			entry = listEntry[n];
			entry.gameObject.SetActive(true);
		}
		else
		{
			GameObject go = AssetBundleLoader.AddChild("DynamicPrefabs/UIUnit/ClanMemberInviteEntry", pnClip.gameObject);
			entry = go.GetComponent<ClanMemberInviteEntry>();
			entry.gameObject.AddComponent<UIDragPanelContents>().draggablePanel = draggablePanel;
			listEntry.Add(entry);
		}
		entry.Init(client, id, data);
		entry.cachedTransform.localPosition = new Vector3(0, -n * ClanMemberInviteEntry.Size.y, 0);
	}

	/// <summary>
	/// The list builder runs in the prefab load callback, so rows are created only once the entry
	/// prefab is available.
	/// </summary>
	void PrepareList(DelegateList listFunc)
	{
		AssetBundleLoader.LoadPrefab("DynamicPrefabs/UIUnit/ClanMemberInviteEntry",
			go => 
		    {
				listFunc();
		    });
	}
	

	/// <summary>
	/// Two passes add friends with `iF_Status` 1 before those with 0; other statuses are left out.
	/// Each friend struct is turned into a player struct by a byte copy.
	/// </summary>
	void listFriends()
	{
		btnRefresh.gameObject.SetActive(false);
		XMap<long, ValueType> userList = new XMap<long, ValueType>();
		foreach (CMD_G_FriendData fd in SocialData.mFriends.Values)
		{
			CMD_G_PlayerData ply = Converter.Bytes2Struct<CMD_G_PlayerData>(Converter.Struct2Bytes<CMD_G_FriendData>(fd));
			if (ply.iF_Status == 1)
				userList.Add(ply.dwPlayerID, ply);
		}
		foreach (CMD_G_FriendData fd in SocialData.mFriends.Values)
		{
			CMD_G_PlayerData ply = Converter.Bytes2Struct<CMD_G_PlayerData>(Converter.Struct2Bytes<CMD_G_FriendData>(fd));
			if (ply.iF_Status == 0)
				userList.Add(ply.dwPlayerID, ply);
		}
		// Stored under `PD_FRIENDS` so rows initialised with that id read from this map. Friends
		// already in the team are skipped below.
		PlayerData.MyData[(int)E_PlayerData.PD_FRIENDS] = userList;
		int n = 0;
		foreach (CMD_G_PlayerData data in userList.Values)
		{
			if (!ClanData.MyData.hasData((int)E_FightTeamData.PD_TEAM_MEMBERS, data.dwPlayerID))
				InitEntry(PlayerData.MyData, (int)E_PlayerData.PD_FRIENDS, data, n++);
		}
		for (int i = n; i < listEntry.Count; ++i)
			listEntry[i].gameObject.SetActive(false);
		if (n > 0)
			label.text = string.Empty;
		else
			label.text = "没有好友";
	}

	void listRandom()
	{
		btnRefresh.gameObject.SetActive(true);
		ClanData clan = (MasterWnd.Wnd as ClanWndView).CurrentClan;
		// A null map means no random list has been received yet, so the server is asked for one
		// instead of drawing.
		var userList = clan[(int)E_FightTeamData.PD_RANDOM_TEAM] as XMap<long, ValueType>;
		if (userList != null)
		{
			if (userList.Count > 0)
			{
				int n = 0;
				foreach (CMD_G_PlayerData data in userList.Values)
				{
					InitEntry(clan, (int)E_FightTeamData.PD_RANDOM_TEAM, data, n++);
				}
				for (int i = n; i < listEntry.Count; i++)
					listEntry[i].gameObject.SetActive(false);
				label.text = string.Empty;
			}
			else
				label.text = "没有玩家";
		}
		else
			ClanEventSender.Sender.SendClanListPlayer();
	}

	public override void UpdateDisplay()
	{
		OnActivate(true);
	}

	/// <summary>
	/// Forwards the invite to whichever row object `ClanMemberInviteEntry.goPressed` holds. The
	/// button itself is hidden in `Start`.
	/// </summary>
	void OnButtonInvite()
	{
		ClanMemberInviteEntry.goPressed.SendMessage("OnButtonInvite");
	}

	void OnButtonRefresh()
	{
		ClanEventSender.Sender.SendClanListPlayer();
	}

	static public void Show(GameObject parent)
	{
		AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIDialog/ClanDlgInvite");
	}
}
