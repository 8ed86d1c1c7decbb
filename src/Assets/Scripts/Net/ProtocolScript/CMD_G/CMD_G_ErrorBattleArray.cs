/*
 * dwUserID, then the ErrorBattleArray value, laid out sequentially with Pack = 4.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ErrorBattleArray
{
    /// <summary>
    /// 用户ID
    /// </summary>
    public uint dwUserID;
    public ErrorBattleArray iErrorBattleArray;
}
