/*
 * The validate longs land at 4 and 12, the same offsets as in CMD_PS_Validate, and GameServer
 * starts at 20.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_V_EnterGameSuccess
{
    /**< 玩家GameId */
	public uint dwUserID;
    /** 认证信息高位 */
    public long highValidate;
    /** 认证信息低位 */
    public long lowvalidate;
    
    public Game_Server GameServer;
};
