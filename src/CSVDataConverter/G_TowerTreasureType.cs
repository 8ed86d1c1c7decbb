/// <summary>
/// Holds a type ID followed by 32-byte szName and szIcon buffers, 68 bytes marshaled.
/// </summary>
public struct G_TowerTreasureType{

		public int				iTypeID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			szName;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			szIcon;
};
