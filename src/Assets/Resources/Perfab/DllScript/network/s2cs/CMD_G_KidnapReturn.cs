/*
 * Target user ID, win flag, type, a 33-character team name and a pet ID.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_KidnapReturn
{
    public uint dwDstUserID;
    public int iIsWin;
    public int iType;
    /// <summary>
    /// Under Ansi the name covers offsets 12 to 44, so three padding bytes put iPetId at 48 and the
    /// struct is 52 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cTeamName; // 当前掠夺的战队名
    public int iPetId;
}
