/*
 * The layout follows CMD_S_Server_Type but with 33- and 65-byte buffers, so the address starts at
 * 34 and wPort at 100, for 102 bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
struct CMD_V_ServerType
{
	public byte cbServerType;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst=33)]
	public string cServerName;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst=65)]
	public string cServerAddr;
	public ushort  wPort;

}
