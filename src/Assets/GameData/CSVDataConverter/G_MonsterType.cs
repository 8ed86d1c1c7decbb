/// <summary>
/// Holds a type ID and two inline byte buffers of 32 and 256 bytes, so the marshaled record is 4 +
/// 32 + 256 = 292 bytes.
/// </summary>
public struct G_MonsterType{

		public int				iTypeID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cTypeName;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=256)]
		public byte[]			cDescription;
};
