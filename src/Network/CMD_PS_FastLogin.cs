using UnityEngine;
using System.Runtime.InteropServices;

/** 快速登录(本机生成的账号密码) */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_FastLogin
{
    /** 账号 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cUserAccount;
    /** 密码 MD5 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cUserPassWord;
    /** 登录的信息 **/
    public LoginInfo loginInfo;
}
