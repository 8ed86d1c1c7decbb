/*
 * No StructLayout is declared, so C#'s default sequential layout and packing apply. When
 * marshaled, the nine ints fill bytes 0 to 35 and the 20-int iTeamChest fills 36 to 115. In a
 * default-constructed value both arrays stay null until they are assigned or unmarshaled.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public struct C_DragonIslandData
{
    public int iPointID;//地图点ID
    public int iTimes;//可骰次数
    public int iGiveTimes;//可赠送次数
    public int iType;//地块类型
    public int iEventID;//事件ID
    public int iEventStatus;//地块状态
    public int iScore;//积分
    public int iStartChest;//星星宝箱是否开启
    public int iTaskTimes;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public int[] iTeamChest;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public UserName[] iPresentUserName;
    public int iRewardTimes;
}
