/*
 * Reward result for an event, packed in field order at 4 bytes; EventAwardPanel lists only its
 * nonzero amounts and items.
 */
using System.Runtime.InteropServices;

/// 事件奖励
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_AwardEvent
{
    public uint dwUserID;
    ///ENUM_EventType
    public int et;
    public int iIndex;
    public int iAwardID;
    public int iGold;
    public int iFood;
    public int iXp;
    public int iCiviliNum;
    ///物品1
    public int iProp1;
    ///物品2
    public int iProp2;
}
