/*
 * Five 4-byte fields at offsets 0 to 16, then a 32-character name at offset 20; 52 bytes in all.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeamResume
{
    //玩家ID
    public uint dwPlayerID;
    //玩家等级
    public int iLevel;
    //玩家职业
    public int iClass;
    //军团中的职位
    public int iRank;
    //玩家战斗力
    public int iPower;
    //玩家昵称
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cPlayerName;
}
