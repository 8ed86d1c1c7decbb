/*
 * Nine 4-byte fields laid out in declared order with 4-byte packing, 36 bytes; the seven resource
 * amounts follow the activity number.
 */
using System.Runtime.InteropServices;

/// 活动奖励(领取后的资源总值)
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ActiveEventReward
{
    public uint dwUserID;
    ///活动编号
    public int iAEID;
    public int iGold;
    public int iFood;
    public int iXP;
    public int iDiamod;
    public int iStamina;
    public int iPrestige;
    public int iTalent;
}
