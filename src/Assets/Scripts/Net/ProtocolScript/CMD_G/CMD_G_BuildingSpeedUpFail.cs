/*
 * User ID and the failure reason, an enum field marshaled with its underlying type.
 */
using System.Runtime.InteropServices;

/// 建筑加速失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BuildingSpeedUpFail
{
    public uint dwUserID;
    public ENUM_BuildingSpeedUpFail enFail;
}
