/// <summary>
/// PlayerData / ClanData 中的数据类别
/// </summary>
public enum MASTER_DATA
{
    MASTER = 1,                 //CMD_G_MasterData
    BATTLE_STATUS = 2,          //CMD_G_BattleStatusData
    CLAN = 2,                   //ClanData: CMD_G_FightTeamBase
    ITEM = 3,                   //CMD_G_ItemData
    TALENT = 4,                 //天赋
    SKILL = 5,                  //CMD_G_SkillData
    CLAN_MEMBER = 6,            //ClanData: CMD_G_FightTeamMember
    EQUIP_DATA = 7,             //CMD_G_EquipData
    ARMY = 8,                   //CMD_G_ArmyInfo
    ARMY_OCCUPATION = 9,        //出战阵型 位置->兵种ID
    DAILY_LOGIN = 10,           //CMD_G_DailyLogin
    BUFF = 11,                  //CMD_G_BuffData
    DAILY_QUEST = 12,           //CMD_G_DailyQuestData
    COOLDOWN = 14,              //CMD_G_CooldownData
    EnchantData = 15,           //CMD_G_EnchantData
    ElmResetReward = 16,        //附魔奖励
    FUNCTION_OPEN = 20,         //CMD_G_FunctionOpen
    BATTLE_FLAG = 21,           //CMD_G_BattleFlag
    ELM_MARROW = 22,            //元素精华(物品)
    ELM_ATTR = 23,              //CMD_G_ElmAttr
    CLAN_STATUS = 24,           //NumberScience 战队科技
    RANKING_LIST = 25,          //CMD_G_RankingListStatus
    SEEK_ARRAY = 26,            //侦查阵型
    TITLE = 30,                 //称号
    C_SEEK_DATA = 33,           //GlobalData: C_SeekData
    WALL_ARMY_OCCUPATION = 35,  //城墙阵型
    PET_BUFF = 38,              //宠物 CMD_G_BuffData
    FRIENDS = 40,               //好友 CMD_G_PlayerData
    MARKET_NORMAL = 101,        //GlobalData: 普通商店
    MARKET_MALL = 102,          //GlobalData: 商城
}
