/// <summary>
/// Holds an iType, iXpUp and iLevel, followed by 32-byte cName and cPicName buffers; 76 bytes
/// marshaled.
/// </summary>
public struct G_WorshipType{

		public int				iType;
		public int				iXpUp;
		public int				iLevel;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cName;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cPicName;
};
