/// <summary>
/// 战队BOSS类型(G_FightTeamUpgrade.iType)
/// </summary>
public enum E_FightBossData
{
    /// <summary>
    /// Values are G_FightTeamUpgrade.iType codes, so keep them unchanged.
    /// </summary>
    relic = 1,  //遗迹BOSS
    time = 2,   //限时BOSS
}
