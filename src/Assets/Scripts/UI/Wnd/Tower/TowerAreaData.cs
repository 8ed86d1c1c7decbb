using UnityEngine;

/// <summary>
/// 领主塔的数据: 玩家打到的最高关卡(iMyMaxCPID), 领奖前检查背包.
/// </summary>
public static class TowerAreaData
{
    /// 玩家通过的最高关卡ID
    public static int iMyMaxCPID = 0;

    /// 背包还有空格子; 满了时提示
    public static bool CheckBag()
    {
        if (MasterItem.SearchEmptySlot(MasterItem.BAG_START) == 0)
        {
            Toast.Error(GSTR.dictErrorInfo, 4);
            return false;
        }
        return true;
    }
}
