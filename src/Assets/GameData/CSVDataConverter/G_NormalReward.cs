/// <summary>
/// Sixteen ints at Pack=4 make a 64-byte record. Types pair with amounts by suffix, e.g.
/// iGetResType1 with iGetResNum1.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,Pack=4)]
public struct G_NormalReward
{
	/// int
	public int iGetResType1;
	
	/// int
	public int iGetResNum1;
	
	/// int
	public int iGetResType2;
	
	/// int
	public int iGetResNum2;
	
	/// int
	public int iGetResType3;
	
	/// int
	public int iGetResNum3;
	
	/// int
	public int iGetResType4;
	
	/// int
	public int iGetResNum4;
	
	/// int
	public int iGetItemID1;
	
	/// int
	public int iGetItemNum1;
	
	/// int
	public int iGetItemID2;
	
	/// int
	public int iGetItemNum2;
	
	/// int
	public int iGetItemGroupID1;
	
	/// int
	public int iGetItemGroupNum1;
	
	/// int
	public int iGetItemGroupID2;
	
	/// int
	public int iGetItemGroupNum2;
}
