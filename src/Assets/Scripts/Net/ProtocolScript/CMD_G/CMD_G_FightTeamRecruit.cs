using System.Runtime.InteropServices;

/// <summary>
/// The first eleven fields match CMD_G_FightTeamInfo in type and order, and cRecruit and iNew
/// follow them. cMember needs exactly 32 entries.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeamRecruit
{
    ///团ID
    public uint dwFTID;
    ///团名称
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cFightTeamName;
    ///团战力
    public int iFightingPower;
    ///现有团员数
    public int iCount;
    ///军团排名
    public int iTop;
    ///团	包含资源	的计数值
    public int iResCount;
    ///军团等级
    public int iGrade;
    ///军团图标
    public int iIcon;
    /// 团长玩家职业
    public int iOccupation;
    ///军团成员ID
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public CMD_MemberName[] cMember;
    ///团	描述
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cDescription;
    ///军团招募信息
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cRecruit;
    /// 是否有新的未读申请
    public int iNew;
}
