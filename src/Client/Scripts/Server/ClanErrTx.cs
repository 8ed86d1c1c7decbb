/// <summary>
/// 战队错误提示(GSTR.dictClanErrorTxt 的键)
/// </summary>
public enum ClanErrTx
{
	FT_CS_ERR_GRADE = ENUM_FightTeamFail.FT_NO_GRADE,	//等级不足
	FT_CD_ADD = ENUM_FightTeamFail.FT_LEAVE_TIME,		//退队后建/入战队的冷却
}
