/*
 * User ID and the building to speed up, 8 bytes.
 */
using System.Runtime.InteropServices;

/// 申请建筑加速
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BuildingSpeedUp
{
    public uint dwUserID;
    public int iBuildID;
}
