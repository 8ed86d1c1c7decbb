using System.Runtime.InteropServices;

/// <summary>
/// With Pack = 4, iLastExitTime sits at offset 92, which is not 8-byte aligned, and the struct is
/// 104 bytes. iContributeCount needs exactly 3 entries.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeamMember
{
    ///团ID
    public uint dwFTID;
    ///用户UID
    public uint dwUserID;
    ///昵称
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cNickName;
    ///战斗力
    public int iFightingPower;
    ///职业
    public int iOccupation;
    ///玩家等级
    public int iGrade;
    ///成员等级
    public int iRank;
    ///团贡献
    public int iContribution;
    ///通用状态  建团申请时为应征状态, 正常等于0
    public int iStatus;
    ///用于表示肆虐魔王的时间，调试用。	为0表示未加入军团肆虐。；
    public long iTime;
    ///进入军团战场的关卡ID，战斗时服务器写
    public int iTowerCPID;
    ///各种玩家贡献统计情况 0加入天数 1连续签到天数 2军团贡献
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
    public int[] iContributeCount;
    ///总贡献
    public int iContributeGross;
    ///最后交接时间
    public long iLastExitTime;
    ///称号ID
    public int iTitleId;
}
