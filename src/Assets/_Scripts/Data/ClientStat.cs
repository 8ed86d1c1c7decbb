/// <summary>
/// 成员/玩家状态位(ClientData.GetStatus 的位序)
/// </summary>
public enum ClientStat
{
    DEFENSE = 0,    //驻守
    ONLINE = 1,     //在线
    INVITED = 2,    //已邀请
}
