using UnityEngine;

/// 龙岛宝箱类型，即 G_PointChest 的 iType
public enum BoxType
{
    BoxType_Origin = 1,         //起始点宝箱
    BoxType_TeamScore = 2,      //战队积分宝箱
    BoxType_Event = 3,          //事件奖励宝箱
}
