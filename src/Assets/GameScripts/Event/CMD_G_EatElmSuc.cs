/*
 * Devour success with a fixed 4-byte-packed layout: user id, devourer key, resulting level and
 * experience, crit multiple and result code.
 */
using System.Runtime.InteropServices;

/// 元素吞噬成功
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EatElmSuc
{
    public uint dwUserID;
    ///吞噬者
    public uint key;
    public int iLevel;
    public int iExp;
    ///暴击倍数
    public int nCrit;
    ///结果
    public int enRet;
}
