/*
 * User ID, PVP degree and diamond count, 12 bytes.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PVPDegree
{
    public uint dwUserID;
    public int iPVPDegree; //PVP成就
    public int iDiamod; //钻石
};
