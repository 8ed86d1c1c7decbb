/*
 * The string buffers are byte-aligned, so the name starts at 1 and the address at 33. wPort is
 * aligned to 98, giving 100 bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_S_Server_Type
{
	public byte cbServerType;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 32)]
	public string cServerName;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 64)]
	public string cServerAddr;
	public ushort  wPort;
}
