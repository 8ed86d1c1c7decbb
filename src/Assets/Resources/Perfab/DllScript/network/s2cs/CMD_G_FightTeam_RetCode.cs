/*
 * Wraps a single int code so it can be marshaled as a 4-byte struct.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_RetCode
{
    public int iCode; //返回码
}
