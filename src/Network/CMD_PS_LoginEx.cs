using UnityEngine;
using System.Runtime.InteropServices;

/** 平台账号登录(账号超过 32 字) */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_LoginEx
{
    /** 账号 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
    public string cUserAccount;
    /** 密码 MD5 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cUserPassWord;
    /** 登录的信息 **/
    public LoginInfo loginInfo;
}
