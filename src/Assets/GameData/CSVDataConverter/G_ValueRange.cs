/// <summary>
/// Holds an index, a float min and a float max, and a 256-byte intro buffer; 268 bytes.
/// </summary>
public struct G_ValueRange{

		public int				iIndex;
		public float				fMinVal;
		public float				fMaxVal;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=256)]
		public byte[]			strIntro;
};
