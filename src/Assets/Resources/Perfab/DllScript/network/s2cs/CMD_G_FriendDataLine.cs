/*
 * The friend-data layout without the name: IDs, three int stats, a long and a title ID.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_FriendDataLine
{
    public uint dwUserID;
    public uint dwF_UID;
    public int iF_Grade;
    public int iF_Status;
    public int iF_FightingPower;
    /// <summary>
    /// Pack = 4 keeps this long at offset 20 instead of padding it to 24, so the struct is 32
    /// bytes.
    /// </summary>
    public long iLastExitTime;
		public int iTitleID;
}
