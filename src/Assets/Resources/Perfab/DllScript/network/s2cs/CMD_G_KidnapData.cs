/*
 * User ID, type and total, then two 33-character inline names and a pet type.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_KidnapData
{
    public uint dwUserID;
    public int iType; // 当前掠夺类型，0科技，1食物，2宝箱
    public int iNum; // 总量
    /// <summary>
    /// Under the default Ansi charset each name takes 33 bytes, so cTeamName covers offsets 45 to
    /// 77; Pack = 4 then pads iPetId to offset 80, making 84 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cUserName; // 当前掠夺的用户名
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cTeamName; // 当前掠夺的战队名

    public int iPetId;  //宠物类型
}
