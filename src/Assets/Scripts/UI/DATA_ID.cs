/// 玩家数据的类别(与 MASTER_DATA 同一套编号)
public enum DATA_ID
{
    PLAYER_INT_EQUIP = 7,       //CMD_G_EquipData
    PLAYER_INT_ELM_ATTR = 23,   //CMD_G_ElmAttr
}
