using UnityEngine;

/// G_ValueRange 表的索引
public enum ValueTabelType
{
    DRAGON_ISLAND_INIT_TIMES = 1100,    //龙岛每日初始投掷次数(fMaxVal)
}
