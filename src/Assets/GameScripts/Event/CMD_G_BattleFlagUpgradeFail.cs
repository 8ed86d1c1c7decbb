/*
 * Failure reply with the same fixed layout: user id, then the fail code.
 */
using System.Runtime.InteropServices;

/// 战备旗升级失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BattleFlagUpgradeFail
{
    public uint dwUserID;
    ///GSTR.dictErrorInfo 的键
    public int enFail;
}
