/*
 * dwUserID followed by an ENUM_EquipSkillFail code, sequentially laid out.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EquipSkillFail
{
    public uint dwUserID;
    public ENUM_EquipSkillFail enFail;
}
