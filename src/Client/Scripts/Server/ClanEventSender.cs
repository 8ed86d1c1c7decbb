/*
 * Builds fight-team requests and sends them to the game server. One instance registers itself as
 * Sender in Awake. Each SendXxx method either forwards the struct it is given or fills one from
 * the player's game ID and current team ID. SendClanMessage then serializes it under
 * MAIN_G_FIGHTTEAM_EVENT with the method's sub ID. The private methods have no caller in this
 * class and are reached by name, so their names and parameter types must stay as they are.
 */
using UnityEngine;

/// <summary>
/// 战队请求: 挂在 MasterMessage 物体上, 由 MasterMessage.Send("SendXxx", arg) 或 ClanEventSender.Sender 调用.
/// </summary>
public class ClanEventSender : MonoBehaviour
{
	static ClanEventSender mSender;
	public static ClanEventSender Sender { get { return mSender; } }

	void Awake()
	{
		mSender = this;
	}

	void OnDestroy()
	{
		// Clears Sender only if it still points here, so a newer instance is not unset.
		if (mSender == this) mSender = null;
	}

	public void SendClanMessage<T>(T st, CMD_GAME sub) where T : struct
	{
		HandleGameNetMessage.SendNetData(Converter.Struct2Bytes<T>(st), CMD_GAME.MAIN_G_FIGHTTEAM_EVENT, sub);
		Debug.Log("Send Req: Clan " + sub);
	}

	CMD_G_FightTeam_CommonArg MyArg()
	{
		// Without team data the team ID is 0, and requests built from MyArg still go out carrying
		// 0.
		return new CMD_G_FightTeam_CommonArg()
		{
			dwUserID = PlayerInfo.m_dwGameID,
			dwFTID = ClanData.MyData != null ? ClanData.MyData.ClanID : 0,
		};
	}

	// 创建战队
	void SendCreateClan(CMD_G_FightTeam_Create data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_CREATE);
	}

	// 申请加入战队
	void SendJoinClan(CMD_G_FightTeam_ARG data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_REQUEST);
	}

	// 接受战队的邀请
	void SendServedClan(CMD_G_FightTeam_Served data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_ACCEPT);
	}

	// 拒绝战队的邀请
	void SendRejectClan(CMD_G_FightTeam_Reject data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_REJECT);
	}

	// 批准加入申请
	void SendClanEmploy(CMD_G_FightTeam_Employ data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_AGREE);
	}

	// 拒绝加入申请
	void SendClanDisagree(CMD_G_FightTeam_Disagree data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_DISAGREE);
	}

	// 邀请玩家加入
	public void SendInvitation(CMD_G_FightTeamMember_ARG data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_INVITE);
	}

	// 开除成员
	void SendFireClanMember(CMD_G_FightTeamMember_Fire data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_MEMBER_FIRE);
	}

	// 转让队长
	void SendTransferClan(CMD_G_FightTeamMember_Transfer data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_TRANSFER);
	}

	// 退出战队
	void SendQuitClan()
	{
		CMD_G_FightTeam_CommonArg arg = MyArg();
		// Quit, dismiss and help-summon copy the two IDs from MyArg into their own message
		// structs.
		SendClanMessage(new CMD_G_FightTeam_Quit() { dwUserID = arg.dwUserID, dwFTID = arg.dwFTID }, CMD_GAME.SUB_G_FIGHTTEAM_QUIT);
	}

	// 解散战队
	void SendDismissClan()
	{
		CMD_G_FightTeam_CommonArg arg = MyArg();
		SendClanMessage(new CMD_G_FightTeam_Dismiss() { dwUserID = arg.dwUserID, dwFTID = arg.dwFTID }, CMD_GAME.SUB_G_FIGHTTEAM_DISBAND);
	}

	// 设置公告
	void SendClanAnnounce(CMD_G_FightTeam_Announce data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_SET_DESC);
	}

	// 发布招募
	public void SendRecruitment(CMD_G_FightTeam_Recruit data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_RECRUIT);
	}

	// 招募信息未过期时确认重新发布
	void SendRecruitmentSure(CMD_G_FightTeam_Recruit data)
	{
		// Uses the same struct as SendRecruitment, sent under the confirm sub ID instead.
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_RECRUIT_SURE);
	}

	// 战队列表
	public void SendClanList()
	{
		// The list and search requests share CMD_G_FightTeam_Seek. Here the name is empty and the
		// LIST sub ID is used.
		CMD_G_FightTeam_Seek seek = new CMD_G_FightTeam_Seek() { dwUserID = PlayerInfo.m_dwGameID, dwFITD = 0, cFightTeamName = string.Empty };
		SendClanMessage(seek, CMD_GAME.SUB_G_FIGHTTEAM_LIST);
	}

	// 按名字搜索战队
	public void SendSearchClan(string name)
	{
		CMD_G_FightTeam_Seek seek = new CMD_G_FightTeam_Seek() { dwUserID = PlayerInfo.m_dwGameID, dwFITD = 0, cFightTeamName = name };
		SendClanMessage(seek, CMD_GAME.SUB_G_FIGHTTEAM_SEARCH);
	}

	// 招募中的战队
	public void SendClanListRecruit()
	{
		SendClanMessage(MyArg(), CMD_GAME.SUB_G_FIGHTTEAM_LOOKRECRUIT);
	}

	// 邀请我的战队
	public void SendClanListInvite()
	{
		SendClanMessage(MyArg(), CMD_GAME.SUB_G_FIGHTTEAM_INVITE_LIST);
	}

	// 申请加入我的战队的玩家
	public void SendClanListRequest()
	{
		SendClanMessage(MyArg(), CMD_GAME.SUB_G_FIGHTTEAM_REQ_LIST);
	}

	// 战队日志
	public void SendClanEventLog()
	{
		SendClanMessage(MyArg(), CMD_GAME.SUB_G_FIGHTTEAM_LOOKEVENT);
	}

	// 战队成员列表
	public void SendClanListMember()
	{
		SendClanMessage(MyArg(), CMD_GAME.SUB_G_FIGHTTEAM_MEMBER);
	}

	// 可邀请的玩家列表
	public void SendClanListPlayer()
	{
		SendClanMessage(MyArg(), CMD_GAME.SUB_G_FIGHTTEAM_PLAY_LIST);
	}

	// 捐献
	public void SendClanDonateFood(CMD_G_FightTeam_Donate data)
	{
		// Food, diamond and item donations all send SUB_G_FIGHTTEAM_CONTRIBUTE, so only the
		// contents of data tell them apart.
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_CONTRIBUTE);
	}

	public void SendClanDonateDiamond(CMD_G_FightTeam_Donate data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_CONTRIBUTE);
	}

	public void SendClanDonateItem(CMD_G_FightTeam_Donate data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_CONTRIBUTE);
	}

	// 战队升级
	public void SendClanUpGrade(CMD_G_FightTeam_UpGrade data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_UP_GRADE);
	}

	// 战队科技(祝福)升级
	public void SendClanBlessUpGrade(CMD_G_FightTeamScienceUpGrade data)
	{
		SendClanMessage(data, CMD_GAME.SUB_G_FIGHTTEAM_SCIENCE_UP_GRADE);
	}

	// 协助召唤战队BOSS
	void SendSummomHelp()
	{
		CMD_G_FightTeam_CommonArg arg = MyArg();
		SendClanMessage(new CMD_G_FightTeamHelpSummon() { dwUserID = arg.dwUserID, dwFTID = arg.dwFTID }, CMD_GAME.SUB_G_FIGHTTEAM_HELP_SUMMON);
	}

	// 协助召唤限时BOSS
	void SendTimeBossSummomHelp()
	{
		// Carries only the user ID; unlike the team BOSS request, no team ID is filled in.
		SendClanMessage(new CMD_G_FTTimeBossAdd() { dwUserID = PlayerInfo.m_dwGameID }, CMD_GAME.SUB_G_FIGHTTEAM_TIMEBOSS_ADD);
	}
}
