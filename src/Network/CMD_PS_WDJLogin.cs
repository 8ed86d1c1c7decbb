/*
 * llid is at 0, then the 129-byte token at 8 holding up to 128 characters, then Logininfo after
 * alignment padding.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_PS_WDJLogin
{
    /**< 豌豆荚平台账号Id */
    public long llid;
    /**< 豌豆荚平台登录token */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)]
    public string cToken;
    public LoginInfo Logininfo;
}
