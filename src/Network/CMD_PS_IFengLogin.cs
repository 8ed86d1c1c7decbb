using UnityEngine;
using System.Runtime.InteropServices;

/** 凤凰登录 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_IFengLogin
{
    /** ticket */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
    public string cTicket;
    /** 登录的信息 **/
    public LoginInfo loginInfo;
}
