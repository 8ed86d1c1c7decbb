/*
 * Reports a successful item use with the bag position, the item ID and the remaining count.
 */
using System.Runtime.InteropServices;

/// 使用物品成功
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_UseItemSuc
{
    public uint dwUserID;
    public uint key;
    public int iIndex;
    public int iItemID;
    ///剩余数量
    public int iCount;
}
