/*
 * Lists the names of clan members other than the local player who are online, one per line, or
 * shows a placeholder. Start makes this window the current WndBase.wnd so refreshes reach it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 邀请窗口(社交): 列出在线的战队成员, 成员列表更新时刷新
/// </summary>
public class WndInvite : WndBase
{
	public UILabel lbMembers;

	void Start()
	{
		wnd = this;
		UpdateDisplay(null);
	}

	public override void UpdateDisplay(object obj)
	{
		List<string> names = new List<string>();
		// Without a clan the dictionary is null and the placeholder text is shown.
		XMap<long, System.ValueType> dict = ClanData.MyData != null ? ClanData.MyData.GetDict(ClanData.SDIC.MEMBERS) : null;
		if (dict != null)
		{
			foreach (CMD_G_FightTeamMember member in dict.Values)
			{
				if (member.dwUserID != PlayerInfo.m_dwGameID && ClientData.GetStatus(ClientStat.ONLINE, member.iStatus))
					names.Add(member.cNickName);
			}
		}
		lbMembers.text = names.Count > 0 ? string.Join("\n", names.ToArray()) : UILabelEx.Get("没有在线的战队成员");
	}
}
