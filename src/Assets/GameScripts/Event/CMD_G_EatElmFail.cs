/*
 * Devour failure with a fixed layout: user id followed by the fail code.
 */
using System.Runtime.InteropServices;

/// 元素吞噬失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EatElmFail
{
    public uint dwUserID;
    ///GSTR.dictErrorInfo 的键
    public int enFail;
}
