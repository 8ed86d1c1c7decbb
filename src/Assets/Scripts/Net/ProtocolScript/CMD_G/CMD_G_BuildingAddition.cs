/*
 * User ID and building ID, two 4-byte fields, 8 bytes.
 */
using System.Runtime.InteropServices;

/// 申请建筑加成
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BuildingAddition
{
    public uint dwUserID;
    public int iBuildID;
}
