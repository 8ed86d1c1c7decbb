/*
 * Four 4-byte fields in order (dwUserID, iTowerID, iFloorLow, iFloorHigh), 16 bytes in all.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ElementTowerInfoApply
{
    public uint dwUserID;
    public int iTowerID;
    public int iFloorLow;
    public int iFloorHigh;
}
