using System.Runtime.InteropServices;

/// <summary>
/// Six ints, 24 bytes, in the listed order.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_GetRewardFinish //查询奖励完成
{
    public int iReward;         // 领取奖励ID
    public int iExperience;     // 经验
    public int iGold;           // 金币
    public int iPotential;      // 潜力    
    public int iDiamond;        // 钻石
    public int iSkillPrint;     // 技能星灵
};
