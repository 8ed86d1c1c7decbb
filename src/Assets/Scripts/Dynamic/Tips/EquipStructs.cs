using System.Runtime.InteropServices;

/// <summary>
/// 装备的配置表(ScriptModule): 锻造属性的随机范围.
/// </summary>
public class EquipStructs
{
    /// 区域等级 iLevel 的装备, 属性 iAID 的锻造范围
    [DllImport("ScriptModule")]
    public static extern int G_GetEquipForge(int iLevel, int iAID, ref G_EquipForge forge);
}
