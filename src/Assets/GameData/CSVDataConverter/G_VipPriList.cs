/// <summary>
/// Puts an iPriNum beside an iPriList that always marshals as 256 ints, 1028 bytes.
/// </summary>
public struct G_VipPriList{

		public int				iPriNum;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=256)]
		public int[]			iPriList;
};
