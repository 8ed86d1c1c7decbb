/// <summary>
/// 冷却ID(PlayerData.SDIC.CD 中)
/// </summary>
public enum CMD_SO
{
    CD_TimeBossUser = ENUM_CD_ID.CD_FT_FIGHT,   //挑战限时BOSS的冷却
}
