/// <summary>
/// 城镇：玩家是否已登录进城(连着游戏服务器并收到了领主数据)
/// </summary>
public static class CityMain
{
    public static bool HasLogined()
    {
        // True only while connected and the master data holds a nonzero user ID.
        return HandleGameNetMessage.GetNS() == NetState.NSConnected && TownMain.GetMasterInfo().dwUserID != 0;
    }
}
