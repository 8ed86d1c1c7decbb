using UnityEngine;
using System.Runtime.InteropServices;

/** 5G 玩登录返回 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_5GWanReturn
{
    /** 账号 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cAccount;
}
