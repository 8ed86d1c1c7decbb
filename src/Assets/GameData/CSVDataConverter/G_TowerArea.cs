/// <summary>
/// Holds an area ID and iCPID, a 32-byte name, a 256-byte description, a grade, and an iStartCPID
/// and iEndCPID pair; 308 bytes marshaled.
/// </summary>
public struct G_TowerArea{

		public int				iAreaID;
		public int				iCPID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cName;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=256)]
		public byte[]			cDesc;
		public int				iGrade;
		public int				iStartCPID;
		public int				iEndCPID;
};
