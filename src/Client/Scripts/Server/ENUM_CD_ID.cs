/// PlayerData.SDIC.CD 中的冷却ID
public enum ENUM_CD_ID
{
    CD_SMITHING = 1,    //铁匠铺
    CD_SEEK_REFRESH = 2,    //侦查刷新
    CD_TOP_CHALLENGE = 5,    //排行挑战
    CD_FT_CREATE = 6,    //退队后建/入战队
    CD_FT_FIGHT = 7,    //战队战
    CD_FT_BOSS_125 = 8,    //战队BOSS
}
