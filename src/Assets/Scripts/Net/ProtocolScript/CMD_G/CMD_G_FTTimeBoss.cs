/*
 * Fixed layouts for the FTTimeBoss messages. None of them sets StructLayout, so each uses the
 * default sequential layout. Every field is 4 bytes wide, so the offsets are the same as with Pack
 * = 4.
 */
using System.Runtime.InteropServices;

public struct CMD_G_FTTimeBossAdd
{
    public uint dwUserID;
}
public struct CMD_G_FTTimeBossBegin
{
    public uint dwUserID;
}
public struct CMD_G_FTTimeBossFight
{
    public uint dwUserID;
}
public struct CMD_G_FTTimeBossFightInfo
{
    public int iBossID;
    public int iBossMaxHP;
    public int iCurrentHP;
    /// <summary>
    /// Both six-element arrays sit inline at 24 bytes each, so iMemberCount lands at offset 60.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public uint[] dwUserID;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public int[] iHurt;
    public int iMemberCount;
    public int iFTFood;
    public int iFTContribute;
    public int iFightNum;
    public int iFTBossTime;
}
public struct CMD_G_FTTimeBossFightReturn
{
    public uint dwUserID;
    public int iHurt;
    public int iFTFood;
    public int iFTContribute;
    public int iCurrentHP;
    public int iStamina;
    public int iFightNum;
}
public struct CMD_G_FTTimeBossIndex
{
    public int iIndex;
}
public struct CMD_G_FTTimeBossInfo
{
    public uint dwUserID;
    public int iBossIndex;
    /// <summary>
    /// dwHelpSummonID holds six inline uints, the same width as in CMD_G_FightTeamHelpSummonInfo.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public uint[] dwHelpSummonID;
}
public struct CMD_G_FTTimeBossInvite
{
    public uint dwUserID;
}
public struct CMD_G_FTTimeBossLeave
{
    public uint dwUserID;
}
public struct CMD_G_FTTimeBossReward
{
    public uint dwUserID;
    public int iIndex;
}
public struct CMD_G_FTTimeBossSummon
{
    public uint dwUserID;
    public int iBossID;
}
