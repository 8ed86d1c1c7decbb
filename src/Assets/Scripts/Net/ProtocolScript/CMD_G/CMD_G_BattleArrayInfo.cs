/*
 * User ID plus five inline ints, 24 bytes; index 0 to 4 is the slot position.
 */
using System.Runtime.InteropServices;

/// 阵型: 5 个位置上的兵种ID(0 为空), 布阵窗口保存阵型时发出(MasterArray.SendArrayInfo)
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BattleArrayInfo
{
    public uint dwUserID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public int[] iArmyID;
}
