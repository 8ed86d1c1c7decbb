/// <summary>
/// 战队BOSS类型(G_FightTeamUpgrade.iType, G_SummonAttr.iType)
/// </summary>
public enum FightTeamUpgrade
{
    RelicBoss = 1,  //遗迹BOSS
    TimeBoss = 2,   //限时BOSS
}
