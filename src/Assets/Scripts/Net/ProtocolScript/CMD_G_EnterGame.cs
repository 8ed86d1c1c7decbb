/*
 * A uint, then two longs at offsets 4 and 12 thanks to Pack = 4; 20 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EnterGame
{
    public uint dwUserID;
    public long highValidate;
    public long lowvalidate;
}
