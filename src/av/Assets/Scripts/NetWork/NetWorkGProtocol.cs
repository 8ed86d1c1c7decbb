/*
 * Defines fixed-layout records for team fights and the finals: PVE and PVP result blocks, a finals
 * entry and an int-backed fight state. Each struct uses sequential layout with Pack = 4, so nested
 * CMD_G_* records align on at most 4 bytes and field order fixes every offset.
 */
using UnityEngine;

#region 战队进出PVE结构体
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct FightingTeamPVE
{
    /// <summary>
    /// iLen and iWiner take 20 bytes each at offsets 0 and 20, so the info arrays start at 40;
    /// FightingTeamPVP has the same start.
    /// </summary>
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] iLen;

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] iWiner;

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
    public CMD_G_MasterInfo[] MasterInfo;

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
    public CMD_G_MonsterInfo[] MonsterInfo;
}
#endregion

#region 战队进出PVP结构体
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct FightingTeamPVP
{
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] iLen;

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] iWiner;

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
    public CMD_G_MasterInfo[] MasterInfo;

    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
    public CMD_G_MasterInfo[] RivalInfo;
}
#endregion

#region 六强赛入围结构体
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct FinalEight
{
    public int iPos;

    public int iWiner;

    public int iGameServerID;

    /// <summary>
    /// The team info is stored inline at offset 12, after the three ints.
    /// </summary>
    public CMD_G_FightTeamInfo FightTeamInfo;
}
#endregion

#region 六强赛入围状态
/// <summary>
/// No member is 0, so a default value is neither FAIL nor WIN.
/// </summary>
public enum FinalEightFightState : int
{
    FAIL = 1,       //战斗失败
    WIN = 2,        //战斗胜利
}
#endregion
