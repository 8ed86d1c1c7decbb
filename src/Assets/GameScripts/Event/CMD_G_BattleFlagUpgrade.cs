/*
 * Sequential layout with 4-byte packing fixes field order and offsets: user id, then flag type.
 */
using System.Runtime.InteropServices;

/// 战备旗升级
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BattleFlagUpgrade
{
    public uint dwUserID;
    public int iType;
}
