/*
 * With Pack = 4, iUcId sits at offset 4 with no 8-byte padding. The nickname starts at 12 and the
 * account at 44, so the struct is 80 bytes.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct CMD_PS_UCReturn
{
	public int iState;
	public long iUcId;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 32)]
	public string cNickName;
    [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 33)]
    public string cAccount;
}
