/*
 * dwUserID then iFood, two 4-byte fields, 8 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Donate_Suc
{
    ///玩家ID
    public uint dwUserID;
    ///食物
    public int iFood;
}
