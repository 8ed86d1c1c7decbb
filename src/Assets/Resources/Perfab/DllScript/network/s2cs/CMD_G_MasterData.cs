/*
 * Player snapshot: user ID, a 32-character nickname, a long run of int stats, a one-byte chat
 * flag, a long and two trailing ints.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MasterData
{
    public uint dwUserID;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cNickName;

    /// <summary>
    /// Under the default Ansi charset the nickname ends at offset 35, so this first of 27
    /// consecutive ints starts at 36.
    /// </summary>
    public int iCiviliNum;
    public int iCiviliGrade;
    public int iGrade;
    public int iGradeXp;
    public int iRank;
    public int iRankXp;
    public int iGold;
    public int iDiamond;
    public int iMaxWorker;
    public int iWorker;
    public int iFood;
    public int iPotential;
    public int iSkillSoul;
    public int iStamina;
    public int iCurrentHP;      // 当前HP
    public int iCurrentMP;      // 当前MP
    public int iOccupation;     // 职业

    public int iBagSlot;       // 背包格数
    public int iSkillSlot;
    public int iElmSlot;
    
    public int iVictoryTimes;   // 胜利场次
    public int iFightTimes;     // 战斗场次
    public int iVictoryRate; // 胜率
    public int iRanking;  // 排名

    public int iCurrentContinuousWin;   // 当前连胜
    public int iFightingPower;   // 战力
    public int iTeamDuplicateFightingTimes;   // 副本挑战
    /// <summary>
    /// The 27 ints end at offset 143, so bTalk is at 144 and three padding bytes move
    /// iMaxContinuousWin to 148.
    /// </summary>
    public byte bTalk;     // 0 不禁言，1 禁言
    public int  iMaxContinuousWin;  // 最大连胜
    /// <summary>
    /// This long lands at 152, iTowerHelpTime at 160 and iGameServerID at 164, for 168 bytes;
    /// adding a field earlier shifts all of these.
    /// </summary>
    public long  iLeaveTeamTime;  // 退队时间
    public int iTowerHelpTime;    //剩余的英雄塔的祝福时间
    public int iGameServerID;        //游戏服的ID
}
