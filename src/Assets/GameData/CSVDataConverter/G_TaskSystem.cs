/// <summary>
/// Holds a sub ID and a type, four inline int parameters, then iTime.
/// </summary>
public struct G_TaskSystem{

		public int				iSubID;
		public int				iType;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4)]
		public int[]			iParameter;
		public int				iTime;
};
