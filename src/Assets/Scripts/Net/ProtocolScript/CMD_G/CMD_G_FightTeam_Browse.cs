/*
 * A single uint field, so the whole layout is 4 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Browse
{
    ///用户ID
    public uint dwUserID;
}
