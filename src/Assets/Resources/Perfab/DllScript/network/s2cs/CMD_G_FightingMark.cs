/*
 * Sequential record: an int grade, a 32-character inline name, then three more ints.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FightingMark
{
    public int iUserGrade;

    /// <summary>
    /// Under the default Ansi charset the name takes offsets 4 to 35, so iUserFaceID starts at 36
    /// and the struct is 48 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserName;
    public int iUserFaceID;

    public int iUserScore;
    public int iFightingSceneID;
}
