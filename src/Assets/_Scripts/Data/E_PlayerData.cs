/// <summary>
/// PlayerData 中的数据类别
/// </summary>
public enum E_PlayerData
{
    /// <summary>
    /// Values alias MASTER_DATA keys, which index data in PlayerData.
    /// </summary>
    PD_MASTER = MASTER_DATA.MASTER,     //CMD_G_MasterData
    PD_FRIENDS = MASTER_DATA.FRIENDS,   //好友 CMD_G_PlayerData
}
