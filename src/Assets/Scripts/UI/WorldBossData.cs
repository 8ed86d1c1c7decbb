/// <summary>
/// 世界BOSS数据（PlayerData.GlobalData[eWorldBoss]）
/// </summary>
public class WorldBossData
{
    /// <summary>BOSS等级</summary>
    public int bossGrade;
}
