/*
 * Two uints, then four inline texts of 32, 32, 32 and 256 characters, for 360 bytes; iSendTime is
 * stored as text.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_EmailUserSendBack
{
    public uint dwAimUserID;
    public uint dwUserID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserName;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string iSendTime;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cEmailTitle;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cEmailContent;
}
