/*
 * Six 4-byte fields, 24 bytes, laid out in declaration order with no padding.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Donate
{
    ///用户id
    public uint dwUserID;
    ///团id
    public uint dwFTID;
    ///食物
    public int iFood;
    ///钻石
    public int iDiamod;
    ///道具ID
    public int iItemID;
    ///道具数量
    public int iItemNum;
}
