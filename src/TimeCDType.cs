/// <summary>
/// 服务器计时的冷却(PlayerData 中的类别, 键为 CMD_G_CooldownData.ETCDExtra)
/// </summary>
public enum TimeCDType
{
    tt_serverTimeBossChallengeRecover = 50,     //限时BOSS挑战次数恢复
}
