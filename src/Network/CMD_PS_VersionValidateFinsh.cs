/*
 * The three text buffers follow iVersion at offsets 4, 132 and 260. Each holds one character fewer
 * than its SizeConst because of the terminator, and the 773 bytes of data are padded to 776.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_VersionValidateFinsh
{
	public int iVersion;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 128)]
	public string cThunkAddress;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 128)]
	public string cArtAddress;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 513)]
	public string cGameBroad;

}
