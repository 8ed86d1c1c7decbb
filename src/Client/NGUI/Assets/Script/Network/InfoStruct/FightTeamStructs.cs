/*
 * Wraps table lookups in the native ScriptModule library for fight-team data: recruiting, upgrades
 * by team grade, donations, blessings and their upgrade rules, summon attributes and cost-reward
 * groups. Each extern fills a caller-supplied struct by ref and returns an int status. The helpers
 * below build on these calls, and when they scan grades upward from 1 they treat a zero status as
 * the end of the table.
 */
using System.Runtime.InteropServices;
/// <summary>
/// 战队相关数据结构
/// </summary>
public class FightTeamStructs
{
    [DllImport("ScriptModule")]
    public static extern int G_GetFightTeamRecruit(int iIndex, ref G_FightTeamRecruit ftr);

    [DllImport("ScriptModule")]
    public static extern int G_GetFightTeamResCountGrade(int iResCount);

    [DllImport("ScriptModule")]
    public static extern int G_GetFightTeamUpgrade(int iTeamGrade, int iBossType, ref G_FightTeamUpgrade ftug);

    [DllImport("ScriptModule")]
    public static extern int G_GetFightTeamDonate(int iIndex, ref G_FightTeamDonate ftd);

    [DllImport("ScriptModule")]
    public static extern int G_GetFightTeamDonateEx(int iType, int iResType, ref G_FightTeamDonate ftd);

    [DllImport("ScriptModule")]
    public static extern int G_GetFightTeamBless(int iBlessID, ref G_FightTeamBless ftb);

    [DllImport("ScriptModule")]
    public static extern int G_GetBlessUpgrade(int iBlessRule, int iGrade, ref G_BlessUpgrade ftbug);

    [DllImport("ScriptModule")]
    public static extern int G_GetSummonAttr(int iPeopleNum, int iType, ref G_SummonAttr sa);

    [DllImport("ScriptModule")]
    public static extern int G_GetCostRewardGroup(int iGroupID, ref G_CostRewardGroup crg);

    /// <summary>
    /// 获取掌膜列表（用IntPtr和StructureToPtr）
    /// </summary>
    /// <param name="pBuffer">科技列表指针</param>
    /// <param name="buffLen">pBuffer的大小</param>
    /// <returns>掌法列表的个数</returns>
    [DllImport("ScriptModule")]
    public static extern int G_GetBlessList(ref System.IntPtr pBuffer, int buffLen);

    /// <summary>
    /// 获取掌膜列表（用int数组和Copy）
    /// </summary>
    /// <param name="sciences">掌法列表，传进来需要初始化大小</param>
    /// <returns>掌法列表个数</returns>
    public static int GetBlessList(ref int[] sciences)
    {
        // Allocates unmanaged room for sciences.Length ints and frees it in finally, even if the
        // native call or the copy throws. The whole array is copied back whatever count the native
        // side returns, so the caller sizes sciences beforehand.
        System.IntPtr temparr = System.Runtime.InteropServices.Marshal.AllocHGlobal(sciences.Length * 4);
        int unitLen = System.Runtime.InteropServices.Marshal.SizeOf(typeof(int));
        int resLen = 0;
        try
        {
            resLen = G_GetBlessList(ref temparr, sciences.Length * unitLen);
            System.Runtime.InteropServices.Marshal.Copy(temparr, sciences, 0, sciences.Length);
        }
        finally
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(temparr);
        }

        return resLen;
    }

    /// <summary>
    /// 战队等级专属加成
    /// </summary>
    /// <param name="iLevel"></param>
    /// <returns></returns>
    public static G_FightTeamUpgrade GetFightTeamUpgrade(int iLevel, int type = 1)
    {
        // The boss type defaults to 1, and the native status is not passed on, so the caller gets
        // whatever the struct holds after the call.
        G_FightTeamUpgrade ftug = new G_FightTeamUpgrade();

        G_GetFightTeamUpgrade(iLevel, type, ref ftug);

        return ftug;
    }

    /// <summary>
    /// 根据组ID获取随机奖励组
    /// </summary>
    /// <param name="iIndex"></param>
    /// <returns></returns>
    public static G_CostRewardGroup GetCostRewardGroup(int iIndex)
    {
        G_CostRewardGroup n = new G_CostRewardGroup();
        G_GetCostRewardGroup(iIndex, ref n);
        return n;
    }
    /// <summary>
    /// 根据n个资源点个数获取一个最低的战队等级
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    public static int GetFightTeamGradeByResCount(int n)
    {
        // Scans grades 1, 2, 3 and so on until the table has no entry, and returns the first grade
        // whose iResoureSpot reaches n. With 2 spots at grade 1 and 4 at grade 2, n = 3 gives 2.
        // If no grade has enough spots, the result is -1.
        int i = 0;
        while (true)
        {
            G_FightTeamUpgrade up = new G_FightTeamUpgrade();
            if (G_GetFightTeamUpgrade(i + 1, 1, ref up) == 0)
                break;
            if (up.iResoureSpot >= n)
                return i + 1;
            ++i;
        }

        return -1;
    }

    /// <summary>
    /// 根据一个战队的等级，检查
    /// </summary>
    /// <param name="blessID"></param>
    /// <param name="ftGrade"></param>
    /// <returns></returns>
    public static int GetBlessUpperGradeByFTGrade(int blessID, int ftGrade)
    {
        // Reads the blessing's iUpGradeRule, then walks blessing grades from 1 while an entry
        // exists and ftGrade meets its iTeamGrade. With requirements 1 and 3, a team at grade 2
        // stops at i = 2 and gets 1, and a team below the first requirement gets 0.
        G_FightTeamBless ftb = new G_FightTeamBless();
        G_GetFightTeamBless(blessID, ref ftb);
        int i = 1;
        while (true)
        {
            G_BlessUpgrade bug = new G_BlessUpgrade();
            if (G_GetBlessUpgrade(ftb.iUpGradeRule, i, ref bug) == 0)
                break;
            if (ftGrade < bug.iTeamGrade)
                break;
            ++i;
        }
        return i - 1;
    }

    public static int GetBossOpenGrade()
    {
        // Returns the first team grade whose entry has iOpenBoss set. If none does, the loop ends
        // at the first grade without an entry, and that grade number is returned.
        int i = 1;
        G_FightTeamUpgrade up = new G_FightTeamUpgrade();
        while (G_GetFightTeamUpgrade(i, 1, ref up) != 0)
        {
            if (up.iOpenBoss != 0)
                return i;
            ++i;
        }
        return i;
    }
}
