/// <summary>
/// Holds an area ID and a 32-byte name, then eleven ints from iLevel to iFocusOccupyACTVFood,
/// covering level bounds, cost, rate, protect times, limit and occupy values, from offset 36 to 80.
/// </summary>
public struct G_ResourceArea{

		public int				iAreaID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cName;
		public int				iLevel;
		public int				iMaxLevel;
		public int				iExpend;
		public int				iGrabRate;
		public int				iProtectTime;
		public int				iLimit;
		public int				iFocusOccupyNomal;
		public int				iProtectTimeACTV;
		public int				iFocusOccupyACTV;
		public int				iFocusOccupyNomalFood;
		public int				iFocusOccupyACTVFood;
};
