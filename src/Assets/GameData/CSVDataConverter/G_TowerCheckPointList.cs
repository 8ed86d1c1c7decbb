/// <summary>
/// Puts an iCount beside an iList that always marshals as 100 ints, 404 bytes.
/// </summary>
public struct G_TowerCheckPointList{

		public int				iCount;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=100)]
		public int[]			iList;
};
