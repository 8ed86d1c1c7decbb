using UnityEngine;
using System.Runtime.InteropServices;

/** 点金登录 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_DJLogin
{
    /** 点金账号 id */
    public long llID;
    /** 91 账号 id */
    public long l91ID;
    /** 会话 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string cSessionId;
    /** 登录的信息 **/
    public LoginInfo Logininfo;
}
