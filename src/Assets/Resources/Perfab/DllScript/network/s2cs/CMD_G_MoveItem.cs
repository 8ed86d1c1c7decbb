/*
 * Three layouts, each led by a user ID: from and to slots, source and destination indices, and a
 * failure enum.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MoveItem
{
    public uint dwUserID;
    public int iSlotFrom;
    public int iSlotTo;
}

/// <summary>
/// Same 12-byte shape as CMD_G_MoveItem, with the index fields in source-then-destination order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MoveItemSuc
{
    public uint dwUserID;
    public int iIdxSrc;
    public int iIdxDst;
}

/// <summary>
/// Reuses ENUM_UseItemFail rather than a move-specific enum, so its width follows that enum's
/// underlying type.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MoveItemFail
{
    public uint dwUserID;
    public ENUM_UseItemFail enFail;
}
