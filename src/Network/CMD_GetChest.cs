/*
 * Chest-claim request laid out sequentially with 4-byte packing, so fields keep their declared
 * order.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// 龙岛：领取宝箱
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_GetChest
{
    public uint dwUserID;
    /**< BoxType：1=起始点宝箱；2=战队积分宝箱；3=事件宝箱 */
    public int iType;
    public int iChestID;
    /**< 战队积分宝箱的积分条件 */
    public int iLimit;
}
