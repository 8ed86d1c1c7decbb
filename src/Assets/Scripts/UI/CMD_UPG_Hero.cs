/// <summary>
/// 英雄（领主与兵）的站位
/// </summary>
public struct CMD_UPG_Hero
{
    public enum ENUM_Hero_Position
    {
        Position_1          = 0,
        Position_2          = 1,
        Position_3          = 2,
        Position_4          = 3,
        Position_5          = 4,
        /// <summary>
        /// This is not a position itself. Its value equals the count of positions 0 to 4, so it
        /// works as a loop bound.
        /// </summary>
        Position_maxcount   = 5,    //每方的站位数
    }
}
