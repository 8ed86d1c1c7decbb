/*
 * User ID followed by an enum failure reason.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_LearnSkillFail
{
    public uint dwUserID;
    //ENUM_LearnSkillFail
    public ENUM_LearnSkillFail enFail;
}
