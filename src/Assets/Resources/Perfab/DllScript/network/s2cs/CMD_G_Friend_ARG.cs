/*
 * User ID, friend user ID and a 32-character inline nickname, 40 bytes under the default Ansi
 * charset.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_Friend_ARG
{
    public uint dwUserID;
    public uint dwF_UID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cF_NickName;
}
