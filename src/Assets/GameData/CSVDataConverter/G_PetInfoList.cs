/// <summary>
/// Puts an iCount beside an iList that always marshals as 8 ints, whatever iCount holds.
/// </summary>
public struct G_PetInfoList{

		public int				iCount;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
		public int[]			iList;
};
