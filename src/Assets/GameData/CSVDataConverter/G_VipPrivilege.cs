/// <summary>
/// Holds iPriID, iPriType and a float fPriProperty, then two 32-byte buffers, cPrides and cPicName;
/// 76 bytes in all.
/// </summary>
public struct G_VipPrivilege{

		public int				iPriID;
		public int				iPriType;
		public float				fPriProperty;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cPrides;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cPicName;
};
