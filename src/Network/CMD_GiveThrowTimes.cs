/*
 * Request struct holding the sender's user ID and the teammate who receives throw attempts.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// 龙岛：赠送队友投掷次数
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_GiveThrowTimes
{
    public uint dwUserID;
    /**< 受赠的队友 */
    public uint dwFUserID;
}
