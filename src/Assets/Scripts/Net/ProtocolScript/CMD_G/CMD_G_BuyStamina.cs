using System.Runtime.InteropServices;

/// 花钻石买体力(扫荡窗口体力不够时的确认框, MarketEventSender.SendBuyStamina); 成功回 CMD_G_MasterStamina
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_BuyStamina
{
    public uint dwUserID;
    ///花费的钻石(负数)
    public int iDiamond;
}
