using System.Runtime.InteropServices;

/// <summary>
/// Three uint ids, 12 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightTeam_Disagree
{
    /// <summary>
    /// 用户UID
    /// </summary>
    public uint dwUserID;
    /// <summary>
    /// 团id
    /// </summary>
    public uint dwFTID;
    /// <summary>
    /// 拒绝的用户id
    /// </summary>
    public uint dwPlayerID;
}
