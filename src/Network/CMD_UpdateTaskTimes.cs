/*
 * Two 32-bit integers sit at offsets 0 and 4, eight bytes in total.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_UpdateTaskTimes
{
    /**< 任务次数 */
    public int iTimes;
    /**< 是否第一次水月石任务初始化 */
    public int iInit;
}
