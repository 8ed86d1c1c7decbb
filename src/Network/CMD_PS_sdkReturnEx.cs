/*
 * The fields match CMD_PS_sdkReturn except for a 128-byte account, so this struct ends at 164
 * bytes. The two layouts are not interchangeable.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_PS_sdkReturnEx
{
    /** 0为成功，-1为失败 */
    public int iCode;
    /** 账号用户名 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserName;
    /** 账号 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
    public string cAccount;
}
