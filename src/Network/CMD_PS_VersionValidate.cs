/*
 * iVersion is at 0 and the 33-byte machine ID at 4. iChannleID is padded from 37 to 40, so the
 * struct is 44 bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_VersionValidate
{
	public int iVersion;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 33)]
	public string cMachineID;
	public int iChannleID;
}
