/*
 * User ID followed by an enum failure reason for talents.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_LearnTalentFail
{
    public uint dwUserID;
    //ENUM_LearnTalentFail
    public ENUM_LearnTalentFail enFail;
}
