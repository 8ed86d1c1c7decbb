/*
 * CheckLimit reads each enchant slot of a body part from PlayerData, keyed by part and slot
 * combined, and counts the slots below a required grade.
 */
using UnityEngine;

/// <summary>
/// 装备部位的附魔栏位(1~3): CheckLimit 检查附魔道具能否使用.
/// </summary>
public class EnchantEntry : MonoBehaviour
{
    public const int ENTRY_COUNT = 3;

    /// 部位 iBID 的栏位 pos(0 为全部栏位)中附魔等级低于 iLimit 的栏位数; 全都低于时为 -1
    public static int CheckLimit(int iBID, int pos, int iLimit)
    {
        int checkedCount = 0;
        int below = 0;
        for (int idx = 1; idx <= ENTRY_COUNT; idx++)
        {
            if (pos != 0 && pos != idx)
                continue;
            checkedCount++;
            CMD_G_EnchantData data = PlayerData.MyData.GetData<CMD_G_EnchantData>((int)MASTER_DATA.EnchantData, GlobalMethod.CombineInt32(iBID, idx));
            if (data.iGrade < iLimit)
                below++;
        }
        // Example: pos 0 with grades 5, 2 and 1 and a limit of 3 returns 2; if all three are
        // below, it returns -1. A pos outside 0 to 3 checks nothing and also returns -1.
        return below == checkedCount ? -1 : below;
    }
}
