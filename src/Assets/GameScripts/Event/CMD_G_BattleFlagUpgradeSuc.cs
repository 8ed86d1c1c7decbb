/*
 * Success reply with a fixed layout carrying user id, flag type and the new flag level.
 */
using System.Runtime.InteropServices;

/// 战备旗升级成功
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BattleFlagUpgradeSuc
{
    public uint dwUserID;
    public int iType;
    public int iFlagLevel;
}
