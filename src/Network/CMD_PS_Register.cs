using UnityEngine;
using System.Runtime.InteropServices;

/** 平台账号注册 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_Register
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
