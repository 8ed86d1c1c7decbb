/*
 * dwUserID is at 0 and iSid at 4, then highValidate at 8 and lowvalidate at 16, for 24 bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;


[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_V_EnterGame
{
    /** 玩家GameId */
    public uint dwUserID;
    public int iSid;
    /** 认证信息高位 */
    public long highValidate;
    /** 认证信息低位 */
    public long lowvalidate;
};
