/*
 * Pack = 4 puts the long at offset 4 and the byte at 12, padding the struct to 16 bytes instead of
 * 24.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MonthCardRenewInfo
{
    public int iDiamod; //甜筒数
    public long iTime; //最后领取时间
    public byte bGet; //是否领取

}
