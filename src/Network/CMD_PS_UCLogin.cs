/*
 * Sequential layout: a 64-byte cSid buffer that holds up to 63 characters, then loginInfo starting
 * at byte offset 64.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_UCLogin
{
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string cSid;
    public LoginInfo loginInfo;
}
