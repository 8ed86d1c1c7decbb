/*
 * Pairs a building ID with the seconds its upgrade still needs.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_UpgradeBuildingData
{
    ///建筑ID
    public int iID;
    ///升级还需的时间(秒)
    public int iNeedLastingTime;
}
