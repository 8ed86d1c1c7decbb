/*
 * One int, iStatus; with no access modifier the struct is internal.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_G_FightTeamCSFail
{
    public int iStatus;
}
