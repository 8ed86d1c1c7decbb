/// 战队科技升级的结果(其值也是 GSTR.dictClanErrorTxt 中提示文字的键)
public enum ENUM_FightTeamScienceState
{
    FT_SCIENCE_STATE_SUC = ENUM_FightTeamFail.FT_SCIENCE_UP_GRADE_SUC,    //升级成功
    FT_SCIENCE_STATE_UPGRADEING = ENUM_FightTeamFail.FT_SCIENCE_UP_GRADE_FAIL,    //这次没有成功，还在升级中
}
