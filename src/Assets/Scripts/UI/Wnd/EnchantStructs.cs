/*
 * Wraps three native ScriptModule lookups for the enchant slot, upgrade and reward tables. Each
 * fills the caller's struct through ref, and its wrapper turns the native int result into a bool
 * that is true only when the result equals 1.
 */
using System.Runtime.InteropServices;

/// <summary>
/// 附魔的配置表(ScriptModule): 附魔栏位, 附魔升级, 附魔奖励.
/// </summary>
public class EnchantStructs
{
    /// <summary>
    /// This is a native entry point, so the managed G_EnchantData layout must match the layout the
    /// library writes through the ref.
    /// </summary>
    [DllImport("ScriptModule")]
    public static extern int G_GetEnchantData(int iBID, int iIDX, ref G_EnchantData data);

    [DllImport("ScriptModule")]
    public static extern int G_GetEnchantUpgrade(int iRID, int iGrade, ref G_EnchantUpgrade upgrade);

    [DllImport("ScriptModule")]
    public static extern int G_GetEnchantReward(int iIndex, ref G_EnchantReward reward);

    /// 装备部位 iBID 的第 iIDX 个附魔栏位
    public static bool GetEnchantData(int iBID, int iIDX, ref G_EnchantData data)
    {
        return G_GetEnchantData(iBID, iIDX, ref data) == 1;
    }

    /// 附魔规则 iRID 的 iGrade 级
    public static bool GetEnchantUpgrade(int iRID, int iGrade, ref G_EnchantUpgrade upgrade)
    {
        return G_GetEnchantUpgrade(iRID, iGrade, ref upgrade) == 1;
    }

    public static bool GetEnchantReward(int iIndex, ref G_EnchantReward reward)
    {
        return G_GetEnchantReward(iIndex, ref reward) == 1;
    }
}
