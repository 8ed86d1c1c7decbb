/*
 * User ID and the building that got the bonus, 8 bytes.
 */
using System.Runtime.InteropServices;

/// 建筑加成成功
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BuildingAdditionReturn
{
    public uint dwUserID;
    public int iBuildID;
}
