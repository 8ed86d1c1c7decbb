/// <summary>
/// Puts an iGradeNum beside an iGradeList that always marshals as 16 ints.
/// </summary>
public struct G_VipGradeList{

		public int				iGradeNum;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=16)]
		public int[]			iGradeList;
};
