/// <summary>
/// Lays out a server entry with area and sort IDs, a port, two state bytes, three ByValTStr strings
/// and iSid. With Pack=4, the ushort port and the two bytes fill one 4-byte slot, so the strings
/// start at offset 12. Under the default ANSI charset each string takes one byte per character and
/// keeps at most one character fewer than its SizeConst. This gives iSid offset 140 and a record of
/// 144 bytes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,Pack=4)]
public struct Game_Server
{
	/// int
	public int iAreaID;
	
	/// int
	public int iSortID;
	
	/// unsigned short
	public ushort wPort;
	
	/// BYTE
	public byte cbStateDB;
	
	/// BYTE
	public byte cbStateNum;
	
	/// TCHAR[32]
	[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=32)]
	public string cAreaName;
	
	/// TCHAR[32]
	[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=32)]
	public string cRoomName;
	
	/// TCHAR[64]
	[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=64)]
	public string cAddr;
	
	/// int
	public int iSid;
}
