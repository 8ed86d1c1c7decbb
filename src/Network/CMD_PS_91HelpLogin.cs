using UnityEngine;
using System.Runtime.InteropServices;

/** 91 助手登录 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_91HelpLogin
{
    /** 91 账号 id */
    public long llID;
    /** 会话 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string cSessionID;
    /** 登录的信息 **/
    public LoginInfo loginInfo;
}
