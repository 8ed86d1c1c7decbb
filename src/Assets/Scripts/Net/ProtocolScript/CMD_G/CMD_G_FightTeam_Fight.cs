using System.Runtime.InteropServices;

/// <summary>
/// Three 4-byte fields, 12 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Fight
{
    /// <summary>
    /// 用户UID
    /// </summary>
    public uint dwUserID;
    /// <summary>
    /// 军团ID
    /// </summary>
    public uint dwFTID;
    /// <summary>
    /// 要挑战第几层
    /// </summary>
    public int iReport;
}
