/// <summary>
/// ClanData 中的数据类别
/// </summary>
public enum E_FightTeamData
{
    /// <summary>
    /// Values alias ClanData.SDIC keys and change along with them.
    /// </summary>
    PD_TEAM_BASE = ClanData.SDIC.INFO,          //CMD_G_FightTeamBase
    PD_RANDOM_TEAM = ClanData.SDIC.PLAYERS,     //可邀请的玩家 CMD_G_PlayerData
    PD_TEAM_MEMBERS = ClanData.SDIC.MEMBERS,    //CMD_G_FightTeamMember
}
