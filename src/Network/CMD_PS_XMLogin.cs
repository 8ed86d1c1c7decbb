/*
 * iXMId is at 0 and the 64-byte cErrcode at 8, holding up to 63 characters. loginInfo starts at
 * offset 72.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_XMLogin
{
    /** 账号 **/
    public long iXMId;
    /** 小米的errcode与errMsg **/
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string cErrcode;
    /** 登录的信息 **/
    public LoginInfo loginInfo;  
};
