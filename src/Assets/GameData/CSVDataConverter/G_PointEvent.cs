/// <summary>
/// Holds an ID, iRelationID and a 257-byte description, then iDiamond at offset 268 after three
/// padding bytes, and iChestId.
/// </summary>
public struct G_PointEvent{

		public int				iID;
		public int				iRelationID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=257)]
		public byte[]			cEventDesc;
		public int				iDiamond;
		public int				iChestId;
};
