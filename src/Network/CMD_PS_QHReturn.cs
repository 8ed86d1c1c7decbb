using UnityEngine;
using System.Runtime.InteropServices;

/** 360 登录返回 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_QHReturn
{
    /** 360 用户 id */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cID;
    /** access token */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
    public string cAccessToken;
    /** 账号 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cAccount;
}
