using UnityEngine;
using System.Runtime.InteropServices;

/** 绑定账号结果 */
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_ReturnBind
{
    /** 结果 CMD_PS_Private.RETURN_BIND_* */
    public byte cbReturnBind;
}
