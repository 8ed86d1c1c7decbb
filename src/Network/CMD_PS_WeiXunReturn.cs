/*
 * It holds only a byte-aligned 33-byte account buffer, so the marshaled size is 33 bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_PS_WeiXunReturn
{
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 33)]
	public string cAccount;
}
