/// <summary>
/// Holds a treasure ID and type, two cost groups, a get group and a 32-byte szName at offset 20; 52
/// bytes.
/// </summary>
public struct G_TowerTreasureBase{

		public int				iTreasureID;
		public int				iType;
		public int				iCostGroup1;
		public int				iCostGroup2;
		public int				iGetGroup;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			szName;
};
