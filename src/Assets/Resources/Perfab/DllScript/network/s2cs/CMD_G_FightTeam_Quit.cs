/*
 * Two uints, user ID then team ID, laid out in order in 8 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Quit
{
    public uint dwUserID; //用户id
    public uint dwFTID; //战队id
}
