/*
 * Building ID and grade, two ints, 8 bytes, with no user ID.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BuildingData
{
    ///建筑ID
    public int iID;
    ///建筑等级
    public int iGrade;
}
