/// <summary>
/// Groups iType, iID and iCount; Pack=4 gives 12 bytes with no padding.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,Pack=4)]
public struct G_NomalValue
{
	/// int
	public int iType;
	
	/// int
	public int iID;
	
	/// int
	public int iCount;
}
