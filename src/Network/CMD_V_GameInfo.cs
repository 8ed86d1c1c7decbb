/*
 * The layout matches CMD_V_EnterGameSuccess field for field, with dwGameID at offset 0 in place of
 * dwUserID.
 */
using UnityEngine;
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_V_GameInfo
{
    /**< 玩家GameId */
    public uint dwGameID;
    /** 认证信息高位 */
    public long highValidate;
    /** 认证信息低位 */
    public long lowvalidate;
    /** 游戏服务器信息 */
    public Game_Server GameServer;

};
