/*
 * PvP error codes, a marshaled fight result record, and flags for viewing records.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public enum PVPERROR
{
    /// <summary>
    /// The later members count up by one from here, so PVP_ERROR is 7 and PVP_CHESTNUM is 8.
    /// </summary>
    SLOT_FULL = 1,//已满编
    PAY_FIGHTING,//是否购买斗志
    FIGHTING_MAX,//已经到今天最大斗志次数
    NO_POWER,//没有精力
    NO_GOODS,//没有道具
    NO_FIGHTING,//没有斗志
    PVP_ERROR,
    PVP_CHESTNUM,//宝箱不足
}


/// <summary>
/// With 4-byte packing the marshaled record is 88 bytes: three 4-byte ids, a 32-byte name, three
/// ints, then two arrays of 4 ints.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct PVPFightingInfo
{
    public int iIndex;
    public uint dwChallengUserID;
    public uint dwUserID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserName;
    public int iWiner;//0失败  1胜利
    public int iGold;
    public int iPrestige;//声望
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] iGoods;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
    public int[] iCount;
}

public struct SCPvPRecord
{
    public CMD_G_CSFightRecord info;
    public uint dwFTID;
}

public enum RecordLook
{
    NO = 0,
    YES = 1,
    NOButBattle = 2,
}

public enum RecordPos
{
    Left = 1,
    right = 2,
}
