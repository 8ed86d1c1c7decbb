/*
 * Change ID and skill ID, two ints in 8 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PetChangeId
{
    public int iChangeID;
    public int iSkillID;//切换完毕后的换肤ID
};
