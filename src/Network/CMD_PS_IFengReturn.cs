using UnityEngine;
using System.Runtime.InteropServices;

/** 凤凰登录返回 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_IFengReturn
{
    /** 1 为成年 */
    public int iAdult;
    /** 用户名 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cUserName;
    /** 账号 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cAccount;
}
