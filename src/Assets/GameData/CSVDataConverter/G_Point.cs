/// <summary>
/// Holds an ID, an event type, five inline float probabilities, a quality and a 32-byte cPicture
/// buffer at offset 32, for 64 bytes.
/// </summary>
public struct G_Point{

		public int				iID;
		public int				iEventType;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=5)]
		public float[]			fProbabiblity;
		public int				iQuality;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cPicture;
};
