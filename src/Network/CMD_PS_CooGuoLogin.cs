using UnityEngine;
using System.Runtime.InteropServices;

/** 酷果登录 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_CooGuoLogin
{
    /** 用户 id */
    public int iUserID;
    /** 时间戳 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cTimeStamp;
    /** 签名 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string cSign;
    /** 登录的信息 **/
    public LoginInfo Logininfo;
}
