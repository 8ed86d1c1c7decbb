/// <summary>
/// Lays out the login fields as one fixed block for marshaling. Each string is a ByValTStr buffer
/// taking one byte per character under the default ANSI charset, and it keeps at most one character
/// fewer than its SizeConst to leave room for the terminator. With Pack=4, the byte iRpt at offset
/// 16 shifts the strings, so cMachineID ends exactly at 92, where iFormChanneID sits with no
/// padding. cOS ends at 199 and cMac at 237, so one and three padding bytes put iMemery at 200 and
/// iNetType at 240, giving 244 bytes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,Pack=4)]
public struct LoginInfo
{
	/// TCHAR[16]
	[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=16)]
	public string cMobile;
	
	/// BYTE
	public byte iRpt;
	
	/// TCHAR[17]
	[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=17)]
	public string cImsi;
	
	/// TCHAR[25]
	[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=25)]
	public string cImei;
	
	/// TCHAR[33]
	[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=33)]
	public string cMachineID;
	
	/// int
	public int iFormChanneID;
	
	/// int
	public int iSubChanneID;
	
	/// TCHAR[33]
	[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=33)]
	public string cMachineName;
	
	/// TCHAR[33]
	[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=33)]
	public string cResolutionRatio;
	
	/// TCHAR[33]
	[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=33)]
	public string cOS;
	
	/// int
	public int iMemery;
	
	/// TCHAR[33]
	[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=33)]
	public string cMac;
	
	/// int
	public int iNetType;
}
