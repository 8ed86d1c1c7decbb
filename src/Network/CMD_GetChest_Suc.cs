using UnityEngine;
using System.Runtime.InteropServices;

/// 龙岛：领取宝箱成功
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_GetChest_Suc
{
    /**< BoxType */
    public int iType;
    /**< 战队积分宝箱的积分条件 */
    public int iLimit;
}
