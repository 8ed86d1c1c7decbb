/*
 * A uint dwUser followed by the ucf enum field.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_LevelUpgradeFail
{
    public uint dwUser;

    ///enum ENUM_LevelUpgradeFail
    public ENUM_LevelUpgradeFail ucf;
}
