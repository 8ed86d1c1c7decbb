/// <summary>
/// Puts an iNum beside an iRegionList that always marshals as 16 ints.
/// </summary>
public struct G_RegionList{

		public int				iNum;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=16)]
		public int[]			iRegionList;
};
