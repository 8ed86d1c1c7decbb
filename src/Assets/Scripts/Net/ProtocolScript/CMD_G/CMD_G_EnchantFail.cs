/*
 * dwUserID, iBID and iIDX, then an ENUM_EnchantFail code, laid out sequentially.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EnchantFail
{
    public uint dwUserID;
    public int iBID;
    public int iIDX;
    public ENUM_EnchantFail enFail;
}
