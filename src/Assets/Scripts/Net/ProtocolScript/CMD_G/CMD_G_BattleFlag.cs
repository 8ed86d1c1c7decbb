using System.Runtime.InteropServices;

/// 战备旗
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BattleFlag
{
    ///旗类型
    public int iType;
    ///旗等级
    public int iLevel;
}
