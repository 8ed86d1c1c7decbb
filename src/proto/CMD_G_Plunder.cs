/*
 * Fixed-layout plunder request that carries only the player ID, and its failure reply with one
 * integer code.
 */
using System;
using System.Runtime.InteropServices;

//! 请求抢劫
//! MID_G_PLUNDER_REQUEST
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PlunderRequest
{  
	public UInt32 dwUserID; //! 玩家ID
}

//! 请求抢劫失败
//! MID_G_PLUNDER_REQUEST_FAIL
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PlunderRequestFial
{
	public int enFail; 
}
