/// <summary>
/// 捐献类型(G_FightTeamDonate.iDonateType)
/// </summary>
public enum E_FightTeamEventType
{
    /// <summary>
    /// Values are G_FightTeamDonate.iDonateType codes, so keep them unchanged.
    /// </summary>
    donateResouce = 1,  //捐资源
    donateItem = 2,     //捐道具
}
