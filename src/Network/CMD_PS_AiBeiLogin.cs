using UnityEngine;
using System.Runtime.InteropServices;

/** 爱贝登录 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_AiBeiLogin
{
    /** 用户 id */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string cUserID;
    /** 登录的信息 **/
    public LoginInfo Logininfo;
}
