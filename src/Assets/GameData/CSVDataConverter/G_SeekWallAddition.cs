/// <summary>
/// Holds an ID, a grade, a cost group and an add type with a float value, then text buffers of 32,
/// 32 and 384 bytes; iMinGrade lands at offset 468, for 472 bytes.
/// </summary>
public struct G_SeekWallAddition{

		public int				iID;
		public int				iGrade;
		public int				iCostGroup;
		public int				iAddType;
		public float				fAddValue;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			szName;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			szIcon;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=384)]
		public byte[]			szDesc;
		public int				iMinGrade;
};
