/*
 * Request layout of five 4-byte fields, 20 bytes in all, packed at 4.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ElementFloorOccupyApply
{
    public uint dwUserID;
    public int iTower;
    public int iFoor;
    public int iSlotID;
    public int iType;
}
