/*
 * Six 4-byte fields, 24 bytes; dwPlay is the only uint among the ints.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_DonateRet
{
    ///军团资源
    public int iResource;
    /// 道具资源
    public int iItemRes;
    /// 贡献
    public uint dwPlay;
    /// 总贡献
    public int iContribution;
    public int iFood;
    public int iDiamond;
}
