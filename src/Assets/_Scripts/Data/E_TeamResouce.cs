/// <summary>
/// 可捐献的资源(G_FightTeamDonate.iDonateID, 即资源类型 ScriptInfo.VALUE_TYPE_*)
/// </summary>
public enum E_TeamResouce
{
    /// <summary>
    /// Must equal the ScriptInfo.VALUE_TYPE_* numbers, because they are sent as iDonateID.
    /// </summary>
    diamond = 2,    //ScriptInfo.VALUE_TYPE_DIAMOND
    food = 4,       //ScriptInfo.VALUE_TYPE_FOOD
}
