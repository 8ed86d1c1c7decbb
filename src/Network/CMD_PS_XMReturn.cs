/*
 * The signed 8-byte iErrcode is at 0, the 32-byte message at 8 and the 33-byte account at 40. The
 * 73 bytes of data are padded to 76.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_XMReturn
{
    /** 状态码，0为成功 */
    public long iErrcode;
    /** 状态信息 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cErrMsg;
    /** passportname */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cAccount;
}
