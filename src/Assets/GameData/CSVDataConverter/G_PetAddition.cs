/// <summary>
/// Holds an ID, iTID, four float coefficients, two skill IDs, and name and description buffers of
/// 33 and 257 bytes.
/// </summary>
public struct G_PetAddition{

		public int				iID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=33)]
		public byte[]			cName;
		/// <summary>
		/// cName ends at offset 37, so three padding bytes put iTID at offset 40 and the whole
		/// record rounds up to 328 bytes.
		/// </summary>
		public int				iTID;
		public float				fAckCoefficient;
		public float				fDefCoefficient;
		public float				fSepCoefficient;
		public float				fHPCoefficient;
		public int				iActiveSkill;
		public int				iPassiveSkill;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=257)]
		public byte[]			cDescribe;
};
