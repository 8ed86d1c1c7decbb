/*
 * A single int reason code, 4 bytes.
 */
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_G_MonthCardRewardFail
{
    public int iFail; //原因
}
