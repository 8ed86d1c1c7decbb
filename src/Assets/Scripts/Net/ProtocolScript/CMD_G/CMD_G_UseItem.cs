/*
 * Names a bag position and a count to use. sName is marshaled into a fixed 32-character buffer.
 */
using System.Runtime.InteropServices;

/// 使用物品
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_UseItem
{
    public uint dwUserID;
    ///背包位置
    public int iIndex;
    ///数量
    public int iCount;
    ///改名卡的新名字
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string sName;
}
