using UnityEngine;
using System.Runtime.InteropServices;

/** 修改密码 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_PasswordChangeEx
{
    /** 账号 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cUserAccount;
    /** 旧密码 MD5 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cUserOldPassWord;
    /** 新密码 MD5 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cUserNewPassWord;
}
