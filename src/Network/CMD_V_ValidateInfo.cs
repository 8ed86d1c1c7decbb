/*
 * dwGameID is at 0 and cbValidatInfo at 4, with padding to eight bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_V_ValidateInfo
{
    /**< 玩家GameId */
    public uint dwGameID;
    /** 认证信息位数 */
    public byte cbValidatInfo;
};
