using System.Runtime.InteropServices;

//只有StructTool的DataConverter接口用到，字段未知
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BattleArrayInfo
{
}
