/*
 * dwUserID and six inline uints, then iBossIndex at offset 28 and iErrorID at 32, for 36 bytes in
 * all.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeamHelpSummonInfo
{
    public uint dwUserID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public uint[] dwHelpSummonID;
    public int iBossIndex;
    public int iErrorID;
}
