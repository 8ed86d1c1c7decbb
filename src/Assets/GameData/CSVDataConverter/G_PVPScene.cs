/// <summary>
/// Holds iDuplicateID, a 32-byte name, a 256-byte description and two grade bounds; iEnterMinGrade
/// lands at offset 292 and the record is 300 bytes.
/// </summary>
public struct G_PVPScene{

		public int				iDuplicateID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cSceneName;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=256)]
		public byte[]			cDescription;
		public int				iEnterMinGrade;
		public int				iEnterMaxGrade;
};
