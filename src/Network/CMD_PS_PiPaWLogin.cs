using UnityEngine;
using System.Runtime.InteropServices;

/** 琵琶网登录 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_PiPaWLogin
{
    /** 用户名 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cUserName;
    /** 会话 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string cSID;
    /** 时间 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cTime;
    /** 登录的信息 **/
    public LoginInfo loginInfo;
}
