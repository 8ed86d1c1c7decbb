/*
 * Four ints, 16 bytes; unlike the other enchant messages it has no dwUserID.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EnchantData
{
    public int iBID;
    public int iIDX;
    public int iGrade;
    public int iFailCount;
}
