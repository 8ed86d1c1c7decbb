/*
 * Reply struct carrying only the enum reason a chest claim failed.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// 龙岛：领取宝箱失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_GetChest_Fail
{
    public ENUM_GetChestFail enfail;
}
