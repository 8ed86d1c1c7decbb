/// <summary>
/// 战队BOSS类型(G_FightTeamUpgrade.iType)
/// </summary>
public enum EM_BOSS_TYPE
{
    FB_RELIC_BOSS = 1,  //遗迹BOSS
    FB_TIME_BOSS = 2,   //限时BOSS
}
