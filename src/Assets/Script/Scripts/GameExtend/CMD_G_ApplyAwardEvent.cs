/*
 * Request sent to ask for an event reward, laid out in field order with 4-byte packing to match
 * the wire format.
 */
using System.Runtime.InteropServices;

/// 申请事件奖励
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ApplyAwardEvent
{
    public uint dwUserID;
    public ENUM_EventType et;
    ///事件序号
    public int iIndex;
    public int iAwardID;
}
