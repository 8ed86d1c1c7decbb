/*
 * Friend entry: two IDs, a 32-character inline name, four int stats, a long and a title ID.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FriendData
{
    public uint dwUserID;
    public uint dwF_UID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cF_NickName;
    public int iF_Occupation;
    public int iF_Grade;
    public int iF_Status;
    public int iF_FightingPower;
    /// <summary>
    /// Under the default Ansi charset the fields before this take 4 + 4 + 32 + 16 = 56 bytes, so
    /// the long starts at 56 and iTitleID at 64, for 68 bytes.
    /// </summary>
    public long iLastExitTime;
		public int iTitleID;
}
