/*
 * A 32-byte SDK name buffer holds up to 31 characters, and loginInfo starts at offset 32.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_PS_sdkLogin
{
    /** Sdk名字 **/
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cSdkName;
    /** 登录的信息 **/
    public LoginInfo loginInfo;
};
