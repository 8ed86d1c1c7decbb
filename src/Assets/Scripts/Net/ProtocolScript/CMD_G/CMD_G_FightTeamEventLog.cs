/*
 * The long sits at offset 0 and iReport at 8, followed by 256 inline characters, for 268 bytes in
 * all.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeamEventLog
{
    public long lDate;
    public int iReport;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cEventDesc;
}
