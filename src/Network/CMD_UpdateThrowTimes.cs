/*
 * cUserName fills bytes 0 to 31 with up to 31 characters. iTimes is at 32 and iType at 36, for 40
 * bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_UpdateThrowTimes
{
    /**< 玩家名字 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string cUserName;
    /**< 次数 */
    public int iTimes;
    /**<    1=VIP金币奖励次数；2=金币奖励次数；*/
    public int iType;
}
