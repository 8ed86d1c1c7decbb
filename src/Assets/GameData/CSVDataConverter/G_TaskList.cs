/// <summary>
/// Puts an iTaskNum beside an iTaskList that always marshals as 32 ints.
/// </summary>
public struct G_TaskList{

		public int				iTaskNum;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public int[]			iTaskList;
};
