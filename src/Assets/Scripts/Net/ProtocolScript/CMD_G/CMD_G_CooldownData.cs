/*
 * Pairs a cooldown type with its end timestamp. ETCDExtra lists extra IDs used within one type.
 */
using System.Runtime.InteropServices;

/// 冷却时间
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_CooldownData
{
    ///冷却类型(ID)
    public int iType;
    ///冷却结束的时间戳(秒)
    public long leftTime;

    /// 同一冷却类型下的附加ID
    public enum ETCDExtra
    {
        ETCDE_FirstGroupID = 1,
    }
}
