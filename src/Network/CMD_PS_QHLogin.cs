using UnityEngine;
using System.Runtime.InteropServices;

/** 360 登录 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_QHLogin
{
    /** 授权码 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
    public string cCode;
    /** 登录的信息 **/
    public LoginInfo Logininfo;
}
