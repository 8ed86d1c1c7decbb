using UnityEngine;
using System.Runtime.InteropServices;

/** 当乐登录 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_DangLeLogin
{
    /** 当乐账号 id */
    public long llMid;
    /** token */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string cToken;
    /** 登录的信息 **/
    public LoginInfo loginInfo;
}
