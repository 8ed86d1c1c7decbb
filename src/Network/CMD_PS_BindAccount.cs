using UnityEngine;
using System.Runtime.InteropServices;

/** 快速登录的账号绑定为正式账号 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_BindAccount
{
    /** 原(快速登录)账号 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cOldAccount;
    /** 新账号 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cNewAccount;
    /** 新密码 MD5 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cNewPassWord;
}
