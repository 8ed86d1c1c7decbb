using System.Runtime.InteropServices;

/// 公告
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_Announcement
{
    ///公告内容
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
    public string cContent;
}
