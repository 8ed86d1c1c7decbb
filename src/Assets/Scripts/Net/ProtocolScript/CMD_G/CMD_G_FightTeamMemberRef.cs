/*
 * Four 4-byte fields laid out back to back, 16 bytes with Pack = 4.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeamMemberRef
{
    //用户UID
    public uint dwUserID;
    //	战斗力
    public int iFightingPower;
    //玩家等级
    public int iGrade;
    //头衔
    public int iTitle;
}
