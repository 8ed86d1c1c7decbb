/// <summary>
/// Holds message data types: structs whose StructLayout and MarshalAs attributes fix an unmanaged
/// byte layout, status and error enums, and a parameterless callback delegate. ElemTowerSlotInfo
/// embeds ElemTowerUserInfo by value, so the inner struct's 48 bytes come first.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct ElemTowerSlotInfo
{
    public ElemTowerUserInfo userInfo;
    public int iLeftTime;
    /// <summary>
    /// Marshals as ten uints inline, 40 bytes starting at offset 52, after iLeftTime at 48, for a
    /// total of 92 bytes.
    /// </summary>
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
    public uint[] iHelpFriend;
};

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct ElemTowerUserInfo
{
    public uint dwUser;                                                  //0             --20141022  //进行修改,添加实力、职业
    /// <summary>
    /// Marshals as 32 inline characters; under the default ANSI char set that is 32 bytes, which
    /// puts iGrade at offset 36.
    /// </summary>
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cNickName;                                             //4
    public int iGrade;                                                   //36
    public int iFightPower;                                              //40            --20141022
    public int iOccupation;                                              //44            --20141022
};

public struct ElmAttr {
    public int iAID;
    public float fMin;
    public float fMax;         
};

/// <summary>
/// Without a Pack setting the default packing applies, so the Int64 iTime lands at offset 24 after
/// the five ints.
/// </summary>
public struct EmailDataInfo {
    public int iIndex;
    public int iType;
    public int iBeReaded;
    public int iBeReviced;
    public int iUserID;
    public System.Int64 iTime;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] szTitle;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
    public byte[] szName;
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
    public byte[] szContent;
};
public struct EmailHeader{
    private int iIndex;
    private int iType;
    private int iBeReaded;
};
public enum EnemyState
{
    INVISIBLE,//不可见
    VISIBLE,//可见
    VISIBLE_CAN_FIGHTING,//可见并且可以战斗
    VISIBLE_AND_FOUGHT,//可见并且已经战斗

}
public enum ErrorBattleArray
{
    BATTLEARRAY_ERROE_ARMYID = 1,       //阵型编号出错
    BATTLEARRAY_ERROE_ARMY_CAMP,        //战斗单位的阵地出错
    BATTLEARRAY_ERROE_MASTER,           //君主不在阵地上
    BATTLEARRAY_ERROE_SAME,             //重复存在的战斗单位
    BATTLEARRAY_ERROR_MAX
};
/// <summary>
/// Top-level with no modifier, so it is internal. The last three names are aliases, so
/// EventStatus_Accepted equals EventStatus_NoFinish (1).
/// </summary>
enum EventStatus
{
    EventStatus_None,
    EventStatus_NoFinish,       //未完成
    EventStatus_Finish,             //已完成
    EventStatus_Get,                    //已领取
    EventStatus_Accepted = EventStatus_NoFinish,   //龙岛：事件已接受
    EventStatus_Over = EventStatus_Finish,         //龙岛：事件已完成，可领宝箱
    EventStatus_Rewarded = EventStatus_Get,        //龙岛：宝箱已领取
};
public delegate void FastMoveEnd();
public enum FightResult
{
	FightResult_Fail	=1,//失败
	FightResult_Win		=2,//胜利
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
public struct FightTeamSummonItem
{
    public uint dwUserID;//10月26日 服务器那边：short->uint
    public int iChestIndex;
    public int iItemID;
    public int iCount;
};
