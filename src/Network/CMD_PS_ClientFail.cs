/*
 * Wire layout of a client failure report: channel and version numbers followed by two fixed-width
 * strings of 512 and 256 characters, laid out in order with 4-byte packing. The bool constructor
 * sets every field to zero or empty.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/** 客户端异常上报(UpdateReport) */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_ClientFail
{
    /** 渠道号 */
    public int iChannelID;
    /** 版本号 */
    public int iVersionID;
    /** 出错的操作 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
    public string cOperation;
    /** 手机信息 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cInfo;

    public CMD_PS_ClientFail(bool bInit)
    {
        iChannelID = 0;
        iVersionID = 0;
        cOperation = string.Empty;
        cInfo = string.Empty;
    }
}
