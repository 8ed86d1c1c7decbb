/// <summary>
/// PlayerData 中各类数据的编号(与 MASTER_DATA 同一套编号)
/// </summary>
public enum DATANAME
{
    MY_MASTER = 1,              //CMD_G_MasterData
    ARMY = 8,                   //CMD_G_ArmyInfo
    BATTLE_FLAG = 21,           //CMD_G_BattleFlag
    ELM_ATTR = 23,              //CMD_G_ElmAttr
    MARKET_NORMAL = 101,        //GlobalData: 普通商店 CMD_G_ItemData
    MARKET_MALL = 102,          //GlobalData: 商城 CMD_G_ItemData
    BLACK_MARKET = 104,         //黑市 位置 -> CMD_G_ItemData (CMD_GAME.RES_DATA_LIST_MARK)
    MALL_GOODS = 105,           //别人的黑市 CMD_G_ItemData (CMD_GAME.RES_DATA_LIST_MARK_KEEP)
    PERSONAL_GOODS = 106,       //商城个性商品 CMD_G_MarketPersonalInfo
    ELM_ENV = 22,               //元素环境(元素精华, MASTER_DATA.ELM_MARROW)
}
