/*
 * User ID, slot count and diamond count, 12 bytes in order.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_IncBagSlotSuc
{
    public uint dwUserID; 
    public int nSlot;
    public int iDiamond;
}
