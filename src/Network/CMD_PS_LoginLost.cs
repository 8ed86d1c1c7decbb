using UnityEngine;
using System.Runtime.InteropServices;

/** 登录/注册失败 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_LoginLost
{
    /** 失败原因 CMD_PS_Private.LL_* */
    public int iLoginLost;
}
