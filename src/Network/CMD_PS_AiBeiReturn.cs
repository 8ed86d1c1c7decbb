using UnityEngine;
using System.Runtime.InteropServices;

/** 爱贝登录返回 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_AiBeiReturn
{
    /** ESF_LoginInterface */
    public int iState;
    /** 账号 */
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
    public string cAccount;
}
