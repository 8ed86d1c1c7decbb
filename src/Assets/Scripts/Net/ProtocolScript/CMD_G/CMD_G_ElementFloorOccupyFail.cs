/*
 * Sequential layout of four 4-byte fields, then an inline CMD_G_NormalReward, then the
 * ENUM_ElementFoorOccupyFail code.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ElementFloorOccupyFail
{
    public uint dwUserID;
    public int iTower;
    public int iFoor;
    public int iSlot;
    public CMD_G_NormalReward costRes;
    public ENUM_ElementFoorOccupyFail iErrorCode;
}
