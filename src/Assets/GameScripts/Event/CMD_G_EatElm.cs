/*
 * Devour request with a fixed layout: user id plus source and destination element indexes.
 */
using System.Runtime.InteropServices;

/// 元素吞噬
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EatElm
{
    public uint dwUserID;
    public int iIdxSrc;
    public int iIdxDst;
}
