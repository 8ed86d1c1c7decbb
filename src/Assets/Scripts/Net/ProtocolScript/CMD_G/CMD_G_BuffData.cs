using System.Runtime.InteropServices;

/// BUFF
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BuffData
{
    ///BUFF组
    public int iGroup;
    ///BUFF ID
    public int iID;
    ///结束的时间戳(秒)，0为不限时
    public long leftTime;
}
