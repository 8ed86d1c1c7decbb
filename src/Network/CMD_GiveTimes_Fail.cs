/*
 * Reply struct carrying only the enum reason a throw-attempt gift failed.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// 龙岛：赠送次数失败
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_GiveTimes_Fail
{
    public ENUM_GiveTimesFail enfail;
}
