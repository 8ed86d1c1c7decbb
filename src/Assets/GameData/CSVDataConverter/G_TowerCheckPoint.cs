/// <summary>
/// Holds a checkpoint ID and area, a 32-byte name, then type, monster group, reward, treasure,
/// product and help IDs, a float fTreasurePro, fight power and win values, and six inline slot ints
/// from offset 84; 108 bytes.
/// </summary>
public struct G_TowerCheckPoint{

		public int				iCPID;
		public int				iAreaID;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
		public byte[]			cName;
		public int				iType;
		public int				iMonsterGroupID;
		public int				iPersonRewardID;
		public int				iTeamRewardID;
		public float				fTreasurePro;
		public int				iTreasureGroupID;
		public int				iProductID;
		public int				iHelpRewardID;
		public int				iFightPower;
		public int				iFirstWin;
		public int				iNomalWin;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
		public int[]			iSlot;
};
