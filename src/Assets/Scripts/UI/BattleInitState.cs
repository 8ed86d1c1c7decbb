/// <summary>
/// 战斗界面加载项的分类：背景、左方单位、右方单位、剧情战斗单位
/// </summary>
public enum BattleInitState
{
    /// <summary>
    /// InitState builds its keys from these member names through ToString, so renaming a member
    /// changes the keys.
    /// </summary>
    NULL        = 0,
    BG          = 1,
    LeftData    = 2,
    RightData   = 3,
    SceneData   = 4,
}
