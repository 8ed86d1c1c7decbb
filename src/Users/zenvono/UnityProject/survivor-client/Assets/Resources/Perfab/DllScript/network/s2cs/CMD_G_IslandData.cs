/*
 * Nine ints, then a 20-slot chest array and five UserName entries.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_IslandData
{
    public int iPointID;
    public int iTimes;
    public int iGiveTimes;
    public int iType;
    public int iEventID;
    public int iEventStatus;
    public int iScore;
    public int iStartChest;
    public int iRewardTimes;

    /// <summary>
    /// The nine ints take 36 bytes, so this array spans offsets 36 to 115 and iPresentUserName
    /// starts at 116; marshaling needs exactly 20 and 5 elements.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public int[] iTeamChest;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public UserName[] iPresentUserName;
}
