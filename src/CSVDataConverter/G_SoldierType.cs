/// <summary>
/// Holds a type ID, a 32-byte cType buffer, iOpenGrade at offset 36 and a 256-byte description, 296
/// bytes in all.
/// </summary>
public struct G_SoldierType{

		public int				iTypeID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cType;
		public int				iOpenGrade;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=256)]
		public byte[]			cDescription;
};
