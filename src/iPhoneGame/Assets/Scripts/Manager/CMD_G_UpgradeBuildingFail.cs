/*
 * Holds only the failure-reason enum, with sequential 4-byte-packed layout.
 */
using System.Runtime.InteropServices;

/// 建筑升级失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_UpgradeBuildingFail
{
    public ENUM_UpgradeBuildingFail cbfCode;
}
