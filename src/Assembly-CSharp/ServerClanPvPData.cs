/// <summary>
/// 跨服战队战的数据：myData 为自己这边(所在战队)的数据
/// </summary>
public class ServerClanPvPData : ClientData
{
    public static ServerClanPvPData myData = new ServerClanPvPData();

    /// <summary>
    /// 自己所在战队的基本信息，没有战队时为空
    /// </summary>
    public static CMD_G_FightTeamBase GetFightTeamBase()
    {
        // Returns an empty CMD_G_FightTeamBase when there is no ClanData.MyData or no INFO entry,
        // so callers never receive null.
        object info = ClanData.MyData == null ? null : ClanData.MyData[ClanData.SDIC.INFO];
        return info == null ? new CMD_G_FightTeamBase() : (CMD_G_FightTeamBase)info;
    }
}
