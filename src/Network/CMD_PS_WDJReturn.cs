/*
 * iState is at 0 and llid at 4, since Pack = 4 caps long alignment. The 33-byte account is at 12,
 * padded to 48 bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_PS_WDJReturn
{
    /**< 0表示成功,1表示失败 */
    public int iState;
    /**< 豌豆荚平台账号id */
    public long llid;
    /**< 账号 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cAccount;
}
