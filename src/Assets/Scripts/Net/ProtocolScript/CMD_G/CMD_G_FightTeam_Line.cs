/*
 * A uint then an int, 8 bytes with Pack = 4.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Line
{
    /// 用户ID
    public uint dwUserID;
    ///谁上线了
    public int iLine;
}
