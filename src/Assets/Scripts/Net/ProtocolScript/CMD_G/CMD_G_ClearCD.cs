/*
 * User ID and cooldown type, two 4-byte fields, 8 bytes in order.
 */
using System.Runtime.InteropServices;

/// 消除冷却(强化窗口的消除冷却确认后发出, MasterWndEventSender.SendClearCD)
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_ClearCD
{
    public uint dwUserID;
    ///冷却类型(CMD_G_CooldownData.iType)
    public int iType;
}
