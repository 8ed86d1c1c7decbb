using UnityEngine;
using System.Runtime.InteropServices;

/** 5G 玩登录 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_5GWanLogin
{
    /** app id */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cAppID;
    /** token */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
    public string cToken;
    /** 签名 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string cSign;
    /** 登录的信息 **/
    public LoginInfo Logininfo;
}
