/// <summary>
/// 战队窗口用的数据类别(ClanData 中)
/// </summary>
public static class GameConst
{
    public const int FIGHTTEAM_BASE = ClanData.SDIC.INFO;           //CMD_G_FightTeamBase
    public const int FIGHTTEAM_MEMBER = ClanData.SDIC.MEMBERS;      //CMD_G_FightTeamMember
    public const int FIGHTTEAM_EVENTLOG = ClanData.SDIC.EVENT;      //CMD_G_FightTeamEventLog
    /// <summary>
    /// Read from ClanData.GlobalData, unlike the other keys here, which index a team's own data.
    /// </summary>
    public const int APPLY_MANAGE = ClanData.SDIC.FT_INVITTEBE;     //GlobalData: 邀请我的战队
}
