using System.Runtime.InteropServices;

/// 活动开放时间的描述(SUB_G_ACTIVE_DEC), 替换活动类型的第二段描述
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct ActiveDsc
{
    ///活动类型
    public int iType;
    ///描述
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
    public string cBuf;
}
