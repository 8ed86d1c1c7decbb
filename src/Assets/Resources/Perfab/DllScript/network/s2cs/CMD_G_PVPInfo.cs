/*
 * User ID, ranking, eight PVPUserInfo entries, three ints and a long refresh time.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_PVPInfo
{
    public uint dwUserID; //用户id
    public int iRanking; //当前排行
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public PVPUserInfo[] ChallengUserInfo; //可挑战对象
    public int iFightingCount; //战斗次数
    public int iPVPDegree; //PVP成就
    public int iDiamod; //钻石
    /// <summary>
    /// Pack = 4 lets this long sit on a 4-byte boundary straight after iDiamod, without padding to
    /// 8.
    /// </summary>
    public long lRefreshTime; //下次刷新时间
};
