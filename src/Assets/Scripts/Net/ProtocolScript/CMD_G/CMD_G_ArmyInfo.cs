using System.Runtime.InteropServices;

/// 兵种信息
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ArmyInfo
{
    ///兵种ID
    public int iArmyID;
    ///兵种等级
    public int iArmyGrade;
}
