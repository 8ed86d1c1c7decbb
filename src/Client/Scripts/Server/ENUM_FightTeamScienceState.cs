/// 战队科技状态
public enum ENUM_FightTeamScienceState
{
    FT_SCIENCE_STATE_SUC = 0,    //已完成
    FT_SCIENCE_STATE_UPGRADEING = 1,    //升级中
}
