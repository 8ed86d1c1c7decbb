/// <summary>
/// Holds an ID, an iLeverMin and iLeverMax pair, and five inline event IDs.
/// </summary>
public struct G_PointInfo{

		public int				iID;
		public int				iLeverMin;
		public int				iLeverMax;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=5)]
		public int[]			iEvent;
};
