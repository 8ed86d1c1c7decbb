/*
 * A uint dwUser, then the iLevel and iXp ints, 12 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_LevelUpgradeSuc
{
    public uint dwUser;

    public int iLevel;
    public int iXp;
};
