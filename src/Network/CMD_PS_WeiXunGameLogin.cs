/*
 * The 33-byte login ID fills offsets 0 to 32, then loginInfo follows after padding to its
 * alignment.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_PS_WeiXunGameLogin
{
	/** 登录成功的Id */
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 33)]
	public string cLoginID; 
    /** 登录中附加的信息 */
	public LoginInfo loginInfo;
}
