/// <summary>
/// Holds grade, time, iDiamod and gift values, a 32-byte name at offset 16, an effect ID, separate
/// iR, iG and iB ints, and a 32-byte picture name; 96 bytes.
/// </summary>
public struct G_VipType{

		public int				iGrade;
		public int				iTime;
		public int				iDiamod;
		public int				iGiftID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cName;
		public int				iEffect;
		public int				iR;
		public int				iG;
		public int				iB;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cPicName;
};
