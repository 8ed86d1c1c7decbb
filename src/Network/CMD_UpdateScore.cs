/*
 * dwUserID is at 0 and iScore at 4, eight bytes in all. iScore is signed, so negative changes fit.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_UpdateScore
{
    /**< 玩家GameId */
    public uint dwUserID;
    /**< 每次积分的变化值 */
    public int iScore;
}
