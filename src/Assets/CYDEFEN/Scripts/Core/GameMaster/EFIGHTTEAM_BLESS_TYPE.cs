/// 战队科技(祈福)的加成类型 G_FightTeamBless.iAdditionType
public enum EFIGHTTEAM_BLESS_TYPE
{
    EFBT_ARMY = 2,      //武将
}
