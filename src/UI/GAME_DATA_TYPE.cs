using UnityEngine;

/// PlayerData.GlobalData 中不属于某个玩家的数据类别
public enum GAME_DATA_TYPE
{
    DRAGON_ISLAND_DATA = 32,    //C_DragonIslandData
}
